using UIKit;

namespace Shared
{
    /// <summary>
    /// A group whose children keep their own X and Y.
    /// </summary>
    public class FrameLayout : ViewGroup
    {
        public FrameLayout()
        {
            uiView = realViewGroup = new ViewGroupView(this);
        }

        /// <summary>
        /// Also puts this layout into the given view, such as the app's root view.
        /// </summary>
        public FrameLayout(UIView view) : this()
        {
            view.AddSubview(uiView);
        }
    }
}
