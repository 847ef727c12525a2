// Stand-in for Apple's MediaPlayer framework on iOS, written from the app's calls; not its code.
using CoreGraphics;
using UIKit;

namespace MediaPlayer
{
    /// <summary>
    /// Its one subview is a UISlider, the system volume from 0 to 1.
    /// </summary>
    public class MPVolumeView : UIView
    {
        public MPVolumeView(CGRect frame) : base(frame)
        {
            AddSubview(new UISlider());
        }
    }
}
