using System.Collections.Generic;
using Foundation;
using UIKit;

namespace Shared
{
    /// <summary>
    /// A view that holds other views; their UIViews go into realViewGroup.
    /// </summary>
    public class ViewGroup : View
    {
        internal UIView realViewGroup;
        internal List<View> viewList = new List<View>();

        /// <summary>
        /// The child's size, gravity and style are applied once it is in the group.
        /// </summary>
        public virtual void AddChildren(View view)
        {
            view.Parent = this;
            realViewGroup.AddSubview(view.RealView);
            viewList.Add(view);
            view.Refresh();
        }

        public virtual void Remove(View view)
        {
            viewList.Remove(view);
            view.RealView.RemoveFromSuperview();
            view.Parent = null;
        }

        /// <summary>
        /// Hands each touch phase to the group's TouchEvent, at the touch's point in this view.
        /// </summary>
        protected class ViewGroupView : UIView
        {
            readonly View view;

            public ViewGroupView(View view)
            {
                this.view = view;
            }

            void touchEvent(EventActions eventAction, NSSet touches)
            {
                UITouch touch = touches.AnyObject as UITouch;
                view.TouchEvent(eventAction, touch.LocationInView(this));
            }

            public override void TouchesBegan(NSSet touches, UIEvent evt)
            {
                touchEvent(EventActions.Down, touches);
            }

            public override void TouchesMoved(NSSet touches, UIEvent evt)
            {
                touchEvent(EventActions.Move, touches);
            }

            public override void TouchesEnded(NSSet touches, UIEvent evt)
            {
                touchEvent(EventActions.Up, touches);
            }

            public override void TouchesCancelled(NSSet touches, UIEvent evt)
            {
                touchEvent(EventActions.Cancel, touches);
            }
        }
    }
}
