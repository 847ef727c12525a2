/*
 * Wraps a native UIKit view and keeps the layout, color, corner, animation and tag settings a
 * caller asks for. Each setter stores its value in a field first. Many of them push the value to
 * the native view only when the parent chain reaches a RootView, so settings made before
 * attachment wait until Refresh replays them. Size setters also notify size-change handlers and
 * ask scroll-style parents to relocate their children; those parents own the matching coordinate.
 * Raw touch actions arrive through TouchEvent and become down, move, up, up-outside and long-press
 * callbacks, the last timed on a background thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CoreAnimation;
using CoreGraphics;
using UIKit;

namespace Shared
{
    public abstract class View
    {
        /// <summary>
        /// Native view that every frame, color and layer operation goes through; this class never
        /// assigns it, so a subclass must.
        /// </summary>
        protected UIView uiView;
        #region 自有属性

        /// <summary>
        /// Requested sizes, kept even after attachment so Refresh can replay them;
        /// LayoutParams.MatchParent is stored as is and resolved against the parent only when
        /// applied.
        /// </summary>
        private int height = LayoutParams.MatchParent;
        private int width = LayoutParams.MatchParent;
        /// <summary>
        /// Requested position, returned by X and Y unless a scroll-style parent owns that axis.
        /// </summary>
        int x, y;
        /// <summary>
        /// Gravity.Frame falls to the default branch of the Gravity setter, so by default the
        /// position comes from X and Y alone.
        /// </summary>
        private Gravity gravity = Gravity.Frame;

        public ViewGroup Parent;
        /// <summary>
        /// Long-press state shared between the touch thread and the timer thread. isUp marks the
        /// touch as released; longClicked marks that the long-press callback already fired for this
        /// touch.
        /// </summary>
        bool isUp;
        bool longClicked;
        /// <summary>
        /// Timer thread of the current long press, replaced on each Down.
        /// </summary>
        Thread thread;

        /// <summary>
        /// 鼠标按下
        /// </summary>
        public EventHandler<MouseEventArgs> MouseDownEventHandler;
        /// <summary>
        /// 鼠标移动
        /// </summary>
        public EventHandler<MouseEventArgs> MouseMoveEventHandler;
        /// <summary>
        /// 鼠标弹起
        /// </summary>
        public EventHandler<MouseEventArgs> MouseUpEventHandler;

        /// <summary>
        /// 鼠标弹起
        /// </summary>
        public EventHandler<MouseEventArgs> MouseUpOutsideEventHandler;
        /// <summary>
        /// 鼠标长按
        /// </summary>
        public EventHandler<MouseEventArgs> MouseLongEventHandler;
        /// <summary>
        /// Raised by the Width and Height setters with the new frame size, only when that native
        /// dimension actually changed.
        /// </summary>
        public EventHandler<Size> SizeChangeEventHandler;

        /// <summary>
        /// Packed 0xAARRGGBB value; see BackgroundColor.
        /// </summary>
        uint backgroundColor;
        /// <summary>
        /// Keyed store for AddTag and its siblings, created on the first AddTag; separate from the
        /// public Tag field.
        /// </summary>
        Dictionary<string, object> tag;
        public object Tag;

        #endregion

        /// <summary>
        /// Releases native views when the wrapper is collected. A ViewGroup whose inner group view
        /// is not its own RealView first disposes each child's native view and that inner view,
        /// then its own native view.
        /// </summary>
        ~View()
        {
            if (this is ViewGroup)
            {
                ViewGroup viewGroup = this as ViewGroup;
                if (viewGroup.realViewGroup != RealView)
                {
                    foreach (View view in viewGroup.viewList)
                    {
                        view.RealView.Dispose();
                    }

                    viewGroup.realViewGroup?.Dispose();
                }
            }
            RealView?.Dispose();
        }

        /// <summary>
        /// True only when some ancestor, starting from Parent rather than this view, has the exact
        /// type RootView; a subclass of RootView does not match. Setters that check it store their
        /// value and skip the native update when it is false.
        /// </summary>
        protected bool IsCanRefresh
        {
            get
            {
                View view = Parent;
                while (view != null)
                {
                    if (view.GetType() == typeof(RootView))
                    {
                        return true;
                    }
                    view = view.Parent;
                }
                return false;
            }
        }

        /// <summary>
        /// 此属性目前无实际意义
        /// </summary>
        public virtual Padding Padding { get; set; }
        /// <summary>
        /// 此属性目前无实际意义
        /// </summary>
        public virtual bool Enable { get; set; }


        /// <summary>
        /// Duration in seconds of the DownToUp and UpToDown slide animations; the flip animations
        /// always take one second.
        /// </summary>
        public float AnimateSpeed = 0.6f;

        /// <summary>
        /// Once attached, returns the live native height, not the stored request; before that it
        /// returns the request, which may be LayoutParams.MatchParent rather than a pixel count.
        /// </summary>
        public virtual int Height
        {
            get
            {
                if (IsCanRefresh)
                {
                    return (int)uiView.Frame.Height;
                }
                return height;
            }
            set
            {
                height = value;
                if (!IsCanRefresh)
                {
                    return;
                }
                // MatchParent resolves to Parent.Height at this moment; a parent 600 high gives a
                // frame height of 600. The frame does not follow later parent changes unless the
                // value is set again, as Refresh does.
                CGRect frame = uiView.Frame;
                var oldHeight = frame.Height;
                if (value == LayoutParams.MatchParent)
                {
                    frame.Height = Parent.Height;
                    uiView.Frame = frame;
                }
                else
                {
                    frame.Height = value;
                    uiView.Frame = frame;
                }
                if (frame.Height != oldHeight)
                {
                    SizeChangeEventHandler?.Invoke(this, new Size((int)frame.Width, (int)frame.Height));
                }
                // Vertical scroll and refresh layouts stack children by height, so they reposition
                // them after every height set, changed or not.
                if (Parent is VerticalScrolViewLayout)
                {
                    (Parent as VerticalScrolViewLayout).ReLocation();
                }
                if (Parent is VerticalRefreshLayout)
                {
                    (Parent as VerticalRefreshLayout).ReLocation();
                }
            }
        }

        /// <summary>
        /// Same rules as Height, on the horizontal axis.
        /// </summary>
        public virtual int Width
        {
            get
            {
                if (IsCanRefresh)
                {
                    return (int)uiView.Frame.Width;
                }
                return width;
            }
            set
            {
                width = value;
                if (!IsCanRefresh)
                {
                    return;
                }
                CGRect frame = uiView.Frame;
                var oldWidth = frame.Width;
                if (value == LayoutParams.MatchParent)
                {
                    frame.Width = Parent.Width;
                    uiView.Frame = frame;
                }
                else
                {
                    frame.Width = value;
                    uiView.Frame = frame;
                }
                if (frame.Width != oldWidth)
                {
                    SizeChangeEventHandler?.Invoke(this, new Size((int)frame.Width, (int)frame.Height));
                }
                // Only a horizontal scroll layout places its children by their widths.
                if (Parent is HorizontalScrolViewLayout)
                {
                    (Parent as HorizontalScrolViewLayout).ReLocation();
                }
            }
        }

        /// <summary>
        /// Stores the gravity and, if the native view already has a superview, computes X and Y
        /// from the superview's frame size and this view's Width and Height. For example, a
        /// superview 321 wide and a view 100 wide give TopCenter an X of (321 - 100) / 2 = 110, the
        /// half pixel dropped by integer division. Size must be set first for the result to match;
        /// CenterVertical and CenterHorizontal move one axis only.
        /// </summary>
        public Gravity Gravity
        {
            get
            {
                return gravity;
            }
            set
            {
                gravity = value;
                // Unlike most setters here, this checks for a superview rather than a RootView
                // ancestor.
                if (uiView.Superview == null)
                {
                    return;
                }
                switch (value)
                {
                    case Gravity.TopLeft:
                        X = 0;
                        Y = 0;
                        break;
                    case Gravity.TopCenter:
                        X = ((int)uiView.Superview.Frame.Width - Width) / 2;
                        Y = 0;
                        break;
                    case Gravity.TopRight:
                        X = (int)uiView.Superview.Frame.Width - Width;
                        Y = 0;
                        break;

                    case Gravity.CenterLeft:
                        X = 0;
                        Y = ((int)uiView.Superview.Frame.Height - Height) / 2;
                        break;
                    case Gravity.Center:
                        X = ((int)uiView.Superview.Frame.Width - Width) / 2;
                        Y = ((int)uiView.Superview.Frame.Height - Height) / 2;
                        break;
                    case Gravity.CenterRight:
                        X = (int)uiView.Superview.Frame.Width - Width;
                        Y = ((int)uiView.Superview.Frame.Height - Height) / 2;
                        break;

                    case Gravity.BottomLeft:
                        X = 0;
                        Y = (int)uiView.Superview.Frame.Height - Height;
                        break;
                    case Gravity.BottomCenter:
                        X = ((int)uiView.Superview.Frame.Width - Width) / 2;
                        Y = (int)uiView.Superview.Frame.Height - Height;
                        break;
                    case Gravity.BottomRight:
                        X = (int)uiView.Superview.Frame.Width - Width;
                        Y = (int)uiView.Superview.Frame.Height - Height;
                        break;

                    case Gravity.CenterVertical:
                        Y = ((int)uiView.Superview.Frame.Height - Height) / 2;
                        break;
                    case Gravity.CenterHorizontal:
                        X = ((int)uiView.Superview.Frame.Width - Width) / 2;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Reapplies the stored size, gravity, animation and corner settings to the native view.
        /// Size comes before Gravity because gravity offsets are computed from Width and Height.
        /// Setting Animate again plays its animation. Setting Radius last reapplies the background
        /// color, radius and border, and leaves per-corner mode off.
        /// </summary>
        public virtual void Refresh()
        {
            Width = width;
            Height = height;
            Gravity = gravity;
            Animate = animate;

            Radius = radius;
        }

        /// <summary>
        /// Bottom and Right are built from the current X, Y, Width and Height getters, so before
        /// attachment a stored LayoutParams.MatchParent size enters the sum as is.
        /// </summary>
        public int Bottom
        {
            get
            {
                return Height + Y;
            }
        }

        public int Right
        {
            get
            {
                return Width + X;
            }
        }

        public string Name { get; set; }

        /// <summary>
        /// A HorizontalScrolViewLayout parent places its children itself. Under one, X reads the
        /// live frame and a set only records the value. Under any other parent, or none, the setter
        /// moves the native frame at once, even before attachment.
        /// </summary>
        public virtual int X
        {
            get
            {
                if (Parent != null)
                {
                    if (Parent is HorizontalScrolViewLayout)
                    {
                        return (int)uiView.Frame.X;
                    }
                }
                return x;
            }
            set
            {
                x = value;
                if (Parent != null)
                {
                    if (Parent is HorizontalScrolViewLayout)
                    {
                        return;
                    }
                }
                CGRect frame = uiView.Frame;
                frame.X = value;
                uiView.Frame = frame;
            }
        }

        /// <summary>
        /// Same as X, for VerticalScrolViewLayout and VerticalRefreshLayout parents.
        /// </summary>
        public virtual int Y
        {
            get
            {
                if (Parent != null)
                {
                    if (Parent is VerticalScrolViewLayout)
                    {
                        return (int)uiView.Frame.Y;
                    }
                    if (Parent is VerticalRefreshLayout)
                    {
                        return (int)uiView.Frame.Y;
                    }
                }
                return y;
            }
            set
            {
                y = value;
                if (Parent != null)
                {
                    if (Parent is VerticalScrolViewLayout)
                    {
                        return;
                    }
                    if (Parent is VerticalRefreshLayout)
                    {
                        return;
                    }
                }
                CGRect frame = uiView.Frame;
                frame.Y = value;
                uiView.Frame = frame;
            }
        }


        /// <summary>
        /// Returns a new Size on each read. The setter goes through Width and then Height, so
        /// changing both can raise SizeChangeEventHandler twice.
        /// </summary>
        public virtual Size Size {
            get {
                return new Size(this.Width, this.Height);
            }
            set {
                this.Width = value.Width;
                this.Height = value.Height;
            }
        }

        /// <summary>
        /// Turns a raw touch action at a point into handler calls. Errors are logged and passed to
        /// CommonClass.ExcptionEvent, and the method always returns false.
        /// </summary>
        internal virtual bool TouchEvent(EventActions eventAction, CGPoint point)
        {
            try
            {
                switch (eventAction)
                {
                    case EventActions.Down:
                        // Each new touch clears both flags, so an earlier long press cannot
                        // suppress this touch's up event.
                        isUp = false;
                        longClicked = false;
                        MouseDownEventHandler?.Invoke(this, new MouseEventArgs() { X = (int)point.X, Y = (int)point.Y });
                        // The timer runs only when a long-press handler exists; a still-running
                        // timer from an earlier touch is aborted first.
                        if (MouseLongEventHandler !=null)
                        {
                            try
                            {
                                if (thread !=null && thread.IsAlive)
                                {
                                    thread.Abort();
                                }
                                // After 800 ms, a touch still down counts as a long press. The
                                // long handler then runs on the main thread with the Down
                                // coordinates, not the finger's current ones.
                                thread = new Thread(() =>
                                {
                                    Thread.Sleep(800);
                                    // isUp is set by Up or Cancel on the touch thread. A release
                                    // within 800 ms therefore cancels the long press; the lock
                                    // keeps a release at the same moment from running Up as well.
                                    lock (this)
                                    {
                                        longClicked = !isUp;
                                    }
                                    if (longClicked)
                                    {
                                        Application.RunOnMainThread(() =>
                                        {
                                            MouseLongEventHandler.Invoke(this, new MouseEventArgs() { X = (int)point.X, Y = (int)point.Y });
                                        });
                                    }
                                });
                                // A background thread, so a pending timer does not keep the
                                // process alive.
                                thread.IsBackground = true;
                                thread.Start();
                            }
                            catch (Exception e)
                            {
                                CommonClass.ExcptionEvent(e);
                            }
                        }
                        break;
                    case EventActions.Move:
                        MouseMoveEventHandler?.Invoke(this, new MouseEventArgs() { X = (int)point.X, Y = (int)point.Y });
                        break;
                    case EventActions.Up:
                        lock (this)
                        {
                            isUp = true;
                        }
                        // Layer.Contains tests the point against the layer's bounds, which decides
                        // between the inside and outside handlers.
                        bool isTouchInner = uiView.Layer.Contains(point);
                        // Once the long press has fired, neither up handler runs for this touch.
                        if (!longClicked)
                        {
                            if (isTouchInner)
                            {
                                MouseUpEventHandler?.Invoke(this, new MouseEventArgs() { X = (int)point.X, Y = (int)point.Y });
                            }
                            else
                            {
                                MouseUpOutsideEventHandler?.Invoke(this, new MouseEventArgs() { X = (int)point.X, Y = (int)point.Y });
                            }
                        }
                        break;
                    case EventActions.Cancel:
                        // A cancelled touch only marks itself released. No up handler runs, and a
                        // timer that has not yet woken will not fire the long press.
                        isUp = true;
                        break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Touch Event error : "+ eventAction.ToString() + " ; msg : "+ e.Message);
                CommonClass.ExcptionEvent(e);
            }
            return false;
        }

        /// <summary>
        /// Packed as 0xAARRGGBB; division and modulo by 256 pull out each byte. For example,
        /// 0x80FF0000 gives alpha 128, red 255, green 0 and blue 0, a half-transparent red. Before
        /// attachment the value is only stored; Refresh reaches it through Radius, whose corner
        /// refresh assigns it again.
        /// </summary>
        public virtual uint BackgroundColor
        {
            get
            {
                return backgroundColor;
            }
            set
            {
                backgroundColor = value;
                if (!IsCanRefresh)
                {
                    return;
                }
                byte red = (byte)(backgroundColor / 256 / 256 % 256);
                byte green = (byte)(backgroundColor / 256 % 256);
                byte blue = (byte)(backgroundColor % 256);
                byte alpha = (byte)(backgroundColor / 256 / 256 / 256 % 256);
                uiView.BackgroundColor = UIColor.FromRGBA(red, green, blue, alpha);
            }
        }

        /// <summary>
        /// The native UIView, open within the assembly to layouts and helpers such as Tip.
        /// </summary>
        internal UIView RealView
        {
            get
            {
                return uiView;
            }
        }

        /// <summary>
        /// Both reorderings act on the superview's subview list and are skipped until the view is
        /// under a RootView.
        /// </summary>
        public virtual void BringToFront()
        {
            if (!IsCanRefresh)
            {
                return;
            }
            uiView.Superview.BringSubviewToFront(uiView);
        }

        public virtual void SendToBack()
        {
            if (!IsCanRefresh)
            {
                return;
            }
            uiView.Superview.SendSubviewToBack(uiView);
        }

        /// <summary>
        /// Remove before Add replaces an existing key instead of letting Dictionary.Add throw on a
        /// duplicate; a null key still throws.
        /// </summary>
        public void AddTag(string key, object value)
        {
            if (tag == null)
            {
                tag = new Dictionary<string, object>();
            }
            tag.Remove(key);
            tag.Add(key, value);
        }

        public void RemoveTag(string key)
        {
            if (tag == null)
            {
                return;
            }
            tag.Remove(key);
        }

        /// <summary>
        /// Returns null both for a missing key and when no tag was ever added.
        /// </summary>
        public object GetTagByKey(string key)
        {
            if (tag == null)
            {
                return null;
            }
            tag.TryGetValue(key, out object value);
            return value;
        }

        public void ClearTag()
        {
            if (tag != null)
            {
                tag.Clear();
            }
        }

        /// <summary>
        /// Maps straight to the native Hidden flag and applies at once, attached or not.
        /// </summary>
        public bool Visible
        {
            get
            {
                return !uiView.Hidden;
            }
            set
            {
                uiView.Hidden = !value;
            }
        }

        /// <summary>
        /// Detaching is left to the parent's Remove; a view with no parent does nothing.
        /// </summary>
        public virtual void RemoveFromParent()
        {
            if (Parent == null)
            {
                return;
            }
            Parent.Remove(this);
        }

        Animate animate;
        /// <summary>
        /// Storing the same value again replays the animation; this is how Refresh starts it once
        /// the view is attached.
        /// </summary>
        public Animate Animate
        {
            get
            {
                return animate;
            }
            set
            {
                animate = value;
                if (!IsCanRefresh)
                {
                    return;
                }
                CGRect frameBefore = RealView.Frame;
                CGRect frame = frameBefore;
                switch (animate)
                {
                    case Animate.None:
                        break;
                    // Moves the frame down by its own height, then animates it back, so the view
                    // slides up into place. Y 100 with height 50 starts at 150 and ends at 100,
                    // over AnimateSpeed seconds after a 0.001 s delay.
                    case Animate.DownToUp:
                        frame.Y = frame.Y + RealView.Frame.Height;
                        RealView.Frame = frame;
                        UIView.AnimateNotify(AnimateSpeed, 0.001f, UIViewAnimationOptions.CurveLinear, () => { 
                            RealView.Frame = frameBefore; 
                        }, null);
                        break;
                    case Animate.UpToDown:
                        // Mirror of DownToUp: the view starts one height above its place and
                        // slides down.
                        frame.Y = frame.Y - RealView.Frame.Height;
                        RealView.Frame = frame;
                        UIView.AnimateNotify(AnimateSpeed, 0.001f, UIViewAnimationOptions.CurveLinear, () => { 
                            RealView.Frame = frameBefore; 
                        }, null);
                        break;
                    case Animate.LeftToRight:
                        // Posted back to the main thread from a background task after a 1 ms
                        // sleep, so the flip runs outside this setter. It is a one-second flip
                        // transition of the view itself, not a slide.
                        System.Threading.Tasks.Task.Run(() => { Thread.Sleep(1); Application.RunOnMainThread(() => { UIView.BeginAnimations(""); UIView.SetAnimationCurve(UIViewAnimationCurve.EaseInOut); UIView.SetAnimationDuration(1.0); UIView.SetAnimationTransition(UIViewAnimationTransition.FlipFromLeft, RealView, true); UIView.CommitAnimations(); }); });
                        break;
                    case Animate.RightToLeft:
                        // Same as LeftToRight, flipping from the right.
                        System.Threading.Tasks.Task.Run(() => { Thread.Sleep(1); Application.RunOnMainThread(() => { UIView.BeginAnimations(""); UIView.SetAnimationCurve(UIViewAnimationCurve.EaseInOut); UIView.SetAnimationDuration(1.0); UIView.SetAnimationTransition(UIViewAnimationTransition.FlipFromRight, RealView, true); UIView.CommitAnimations(); }); });
                        break;
                    case Animate.Rotation:
                        // A running rotation goes on; a second one would stack on it.
                        if (!isRotating)
                        {
                            rotation();
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        bool isRotating;
        /// <summary>
        /// Each pass adds a quarter turn over 4 seconds at linear speed, so a full turn takes 16
        /// seconds. The completion starts the next pass while the view is under a RootView. Once it
        /// is not, the completion clears isRotating, so a later Rotation can start again.
        /// </summary>
        private void rotation()
        {
            isRotating = true;
            UIView.Animate(4, 0, UIViewAnimationOptions.CurveLinear, () =>
            {
                RealView.Transform = CGAffineTransform.Rotate(RealView.Transform, (float)Math.PI / 2);
            }, () =>
            {
                if (IsCanRefresh)
                {
                    rotation();
                }
                else
                {
                    isRotating = false;
                }
            });
        }

        /// <summary>
        /// Passes straight through to the native view, with no attachment check.
        /// </summary>
        public nfloat Alpha
        {
            get
            {
                return uiView.Alpha;
            }
            set {
                uiView.Alpha = value;
            }
        }

        /// <summary>
        /// Per-corner radius state from SetCornerWithSameRadius; the Radius setter clears the flag.
        /// </summary>
        bool IsSetAloneRadius;
        float mAloneRadius;
		int mRadiusId;
        /// <summary>
        /// 单独设置圆角大小,id位 用于表示这些圆角的位掩码,可能的值包括:
        ///  UIRectCornerTopLeft 左上
        ///  UIRectCornerTopRight 右上
        ///  UIRectCornerBottomLeft 左下
        ///  UIRectCornerBottomRight 右下
        ///  UIRectCornerAllCorners 全部
        ///
        /// </summary>
        public void SetCornerWithSameRadius(float mRadius, int mSetID)
        {
            IsSetAloneRadius = true;
            mAloneRadius = mRadius;
            mRadiusId = mSetID;
            // Applied at once, with no RootView check, unlike Radius.
            RefreshAloneCorner();
        }

        private void RefreshAloneCorner()
        {
            // Assigning BackgroundColor again pushes the stored color to the native view, if
            // attached.
            BackgroundColor = backgroundColor;
            uiView.Layer.MasksToBounds = true;

            UIRectCorner CornerID = (UIRectCorner)mRadiusId;
            // iOS 11 and later round the chosen corners with CornerRadius and MaskedCorners; older
            // systems fall back to a rounded-rect shape mask.
            if (UIDevice.CurrentDevice.CheckSystemVersion(11, 0))
            {
                uiView.Layer.CornerRadius = mAloneRadius;
                uiView.Layer.MaskedCorners = (CACornerMask)CornerID;
            }
            else
            {
                // The mask path is built from the bounds at this moment, so it matches the current
                // size only.
                UIBezierPath path = UIBezierPath.FromRoundedRect(uiView.Bounds, CornerID, new CGSize(mAloneRadius, mAloneRadius));
                CAShapeLayer shape = new CAShapeLayer();
                shape.Frame = uiView.Bounds;
                shape.Path = path.CGPath;
                uiView.Layer.Mask = shape;
            }
            uiView.Layer.BorderWidth = BorderWidth;
            // BorderColor uses the same 0xAARRGGBB layout as BackgroundColor, scaled to 0..1 for
            // CGColor.
            byte r = (byte)(borderColor / 256 / 256 % 256);
            byte g = (byte)(borderColor / 256 % 256);
            byte b = (byte)(borderColor % 256);
            byte a = (byte)(borderColor / 256 / 256 / 256 % 256);
            uiView.Layer.BorderColor = new CGColor(r / 255.0f, g / 255.0f, b / 255.0f, a / 255.0f);
        }

        /// <summary>
        /// Uniform corner radius; setting it clears per-corner mode.
        /// </summary>
        uint radius = 0;
        public uint Radius
        {
            get
            {
                return radius;
            }
            set
            {
                IsSetAloneRadius = false;
                radius = value;
                if (!IsCanRefresh)
                {
                    return;
                }
                refreshCorner();
            }
        }

        private void refreshCorner()
        {
            BackgroundColor = backgroundColor;
            // With radius 0 the background is reapplied, but border width and color are not, and
            // the layer keeps its earlier corner and border settings.
            if (Radius == 0)
            {
                return;
            }
            uiView.Layer.MasksToBounds = true;
            uiView.Layer.CornerRadius = Radius;
            uiView.Layer.BorderWidth = BorderWidth;
            byte r = (byte)(borderColor / 256 / 256 % 256);
            byte g = (byte)(borderColor / 256 % 256);
            byte b = (byte)(borderColor % 256);
            byte a = (byte)(borderColor / 256 / 256 / 256 % 256);
            uiView.Layer.BorderColor = new CGColor(r / 255.0f, g / 255.0f, b / 255.0f, a / 255.0f);
        }

        uint borderWidth = 0;
        /// <summary>
        /// BorderWidth and BorderColor re-run the Radius setter so their value reaches the layer,
        /// which also switches back to uniform corners.
        /// </summary>
        public uint BorderWidth
        {
            get
            {
                return borderWidth;
            }
            set
            {
                borderWidth = value;
                Radius = radius;
            }
        }

        /// <summary>
        /// Default border is opaque, with 0xCC in each color channel.
        /// </summary>
        uint borderColor = 0xFFCCCCCC;
        public uint BorderColor
        {
            get
            {
                return borderColor;
            }
            set
            {
                borderColor = value;
                Radius = radius;
            }
        }

        /// <summary>
        /// 设置旋转角度,以0度为起点,顺时针
        /// </summary>
        public void SetRotation(float mRotation)
        {
            // Degrees above 180 move into the negative range, so 270 becomes -90, the same angle.
            // The new transform replaces the current one rather than adding to it, and applies
            // without an attachment check.
            if (mRotation > 180)
            {
                mRotation = mRotation - 360;
            }
            CGAffineTransform transform = CGAffineTransform.MakeRotation((nfloat)(mRotation * Math.PI / 180));
            uiView.Transform = transform;
        }
        /// <summary>
        /// 设置View阴影
        /// </summary>
        /// <param name="bShow">True=可见则显示,不可见不显示</param>
        /// <param name="mOffsetY">阴影Y位移,默认=5</param>
        public void SetViewShadow(bool bShow, float mOffsetY = 5)
        {
            // A shadow shows outside the bounds only when clipping is off, so hiding it turns
            // clipping back on instead of clearing the shadow settings. When shown, the shadow is
            // gray at half opacity, shifted down by mOffsetY.
            if (bShow)
            {
                uiView.Layer.ShadowOffset = new CGSize(0, mOffsetY);
                uiView.Layer.ShadowOpacity = 0.5f;
                uiView.Layer.ShadowColor = UIColor.Gray.CGColor;
                uiView.ClipsToBounds = false;
            }
            else
            {
                uiView.ClipsToBounds = true;
            }
        }
    }
}
