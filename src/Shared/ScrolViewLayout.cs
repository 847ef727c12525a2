using CoreGraphics;
using UIKit;

namespace Shared
{
    /// <summary>
    /// A group on a UIScrollView that stacks its children in order, along Y or along X.
    /// </summary>
    public abstract class ScrolViewLayout : ViewGroup
    {
        readonly Orientation orientation;

        protected ScrolViewLayout(Orientation orientation)
        {
            this.orientation = orientation;
            uiView = realViewGroup = new UIScrollView();
        }

        /// <summary>
        /// An added child restacks the children as its size is applied; a removed one does so here.
        /// </summary>
        public override void Remove(View view)
        {
            base.Remove(view);
            ReLocation();
        }

        /// <summary>
        /// Puts each child right after the one before it, and makes the content as long as all of
        /// them.
        /// </summary>
        public void ReLocation()
        {
            nfloat length = 0;
            foreach (View view in viewList)
            {
                CGRect frame = view.RealView.Frame;
                if (orientation == Orientation.Vertical)
                {
                    frame.Y = length;
                    length += frame.Height;
                }
                else
                {
                    frame.X = length;
                    length += frame.Width;
                }
                view.RealView.Frame = frame;
            }
            UIScrollView scrollView = (UIScrollView)realViewGroup;
            scrollView.ContentSize = orientation == Orientation.Vertical ? new CGSize(scrollView.Frame.Width, length) : new CGSize(length, scrollView.Frame.Height);
        }
    }

    public class VerticalScrolViewLayout : ScrolViewLayout
    {
        public VerticalScrolViewLayout() : base(Orientation.Vertical)
        {
        }
    }

    public class VerticalRefreshLayout : ScrolViewLayout
    {
        public VerticalRefreshLayout() : base(Orientation.Vertical)
        {
        }
    }

    public class HorizontalScrolViewLayout : ScrolViewLayout
    {
        public HorizontalScrolViewLayout() : base(Orientation.Horizontal)
        {
        }
    }
}
