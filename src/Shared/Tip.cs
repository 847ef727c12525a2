/*
 * Shows a text pop tip beside a view. Show unpacks the 0xAARRGGBB BackgroundColor into a UIColor
 * and points the tip at the view's bounds, converted into the root layout's coordinates.
 */
using UIKit;

namespace Shared
{
    public class Tip
    {
        public Tip()
        {
            // Default is opaque gray, with 50 in each color channel.
            BackgroundColor = (0xFFu << 24) | (50 << 16) | (50 << 8) | 50;
        }

        public int CloseTime { get; set; }
        public string Text { get; set; }
        public AMPopTipDirection Direction { get; set; }
        public int MaxWidth { get; set; }
        public uint BackgroundColor { get; set; }

        public void Show(View view)
        {
            var popTip = AMPopTip.PopTip();
            // Bits 16–23 give red, 8–15 green, 0–7 blue and 24–31 alpha, each scaled to 0..1.
            popTip.PopoverColor = new UIColor(((BackgroundColor >> 16) & 0xFF) / 255.0f, ((BackgroundColor >> 8) & 0xFF) / 255.0f, ((BackgroundColor >> 0) & 0xFF) / 255.0f, ((BackgroundColor >> 24) & 0xFF) / 255.0f);
            popTip.ShowText(Text, Direction, MaxWidth, Application.RootFrameLayout, view.RealView.ConvertRectToView(view.RealView.Bounds, Application.RootFrameLayout), CloseTime);
        }

    }
}
