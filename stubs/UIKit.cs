// Stand-in for Apple's UIKit framework on iOS, written from the app's calls; not its code.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using CoreAnimation;
using CoreGraphics;
using Foundation;

namespace UIKit
{
    /// <summary>
    /// Insets on the four edges; the native binding's message sends pass it by value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UIEdgeInsets
    {
        public nfloat Top, Left, Bottom, Right;
    }

    public class UIEvent : NSObject
    {
    }

    /// <summary>
    /// A touch at a point in the coordinates of the view it was delivered to.
    /// </summary>
    public class UITouch : NSObject
    {
        readonly UIView view;
        readonly CGPoint location;

        public UITouch(UIView view, CGPoint location)
        {
            this.view = view;
            this.location = location;
        }

        public CGPoint LocationInView(UIView inView)
        {
            if (inView == view)
            {
                return location;
            }
            return view.ConvertRectToView(new CGRect(location.X, location.Y, 0, 0), inView).Location;
        }
    }

    public class UIResponder : NSObject
    {
        public virtual void TouchesBegan(NSSet touches, UIEvent evt)
        {
        }

        public virtual void TouchesMoved(NSSet touches, UIEvent evt)
        {
        }

        public virtual void TouchesEnded(NSSet touches, UIEvent evt)
        {
        }

        public virtual void TouchesCancelled(NSSet touches, UIEvent evt)
        {
        }

        public virtual bool IsFirstResponder { get; private set; }

        /// <summary>
        /// Always succeeds and marks the responder first in this stub, unlike UIKit, where a
        /// responder whose CanBecomeFirstResponder is false, the default, is refused and false
        /// comes back.
        /// </summary>
        public virtual bool BecomeFirstResponder()
        {
            IsFirstResponder = true;
            return true;
        }

        public virtual bool ResignFirstResponder()
        {
            IsFirstResponder = false;
            return true;
        }
    }

    public enum UIViewAnimationOptions : ulong
    {
        CurveLinear = 3 << 16,
    }

    public enum UIViewAnimationCurve : long
    {
        EaseInOut,
    }

    public enum UIViewAnimationTransition : long
    {
        FlipFromLeft = 1,
        FlipFromRight = 2,
    }

    public delegate void UICompletionHandler(bool finished);

    public class UIView : UIResponder
    {
        readonly List<UIView> subviews = new List<UIView>();
        CGRect frame;

        public UIView()
        {
            Layer = new CALayer(this);
        }

        public UIView(CGRect frame) : this()
        {
            Frame = frame;
        }

        public virtual CGRect Frame
        {
            get { return frame; }
            set { frame = value; }
        }

        /// <summary>
        /// The origin is always zero and there is no setter in this stub, unlike UIKit, where
        /// bounds can be set and a scroll view's origin moves as it scrolls.
        /// </summary>
        public virtual CGRect Bounds
        {
            get { return new CGRect(0, 0, frame.Width, frame.Height); }
        }

        public UIView Superview { get; private set; }

        public UIView[] Subviews
        {
            get { return subviews.ToArray(); }
        }

        public CALayer Layer { get; }
        public bool Hidden { get; set; }
        public nfloat Alpha { get; set; } = 1;
        public UIColor BackgroundColor { get; set; }
        public CGAffineTransform Transform { get; set; } = CGAffineTransform.MakeIdentity();
        public bool ClipsToBounds { get; set; }

        public void AddSubview(UIView view)
        {
            view.RemoveFromSuperview();
            subviews.Add(view);
            view.Superview = this;
        }

        public void RemoveFromSuperview()
        {
            if (Superview != null)
            {
                Superview.subviews.Remove(this);
                Superview = null;
            }
        }

        public void BringSubviewToFront(UIView view)
        {
            if (subviews.Remove(view))
            {
                subviews.Add(view);
            }
        }

        public void SendSubviewToBack(UIView view)
        {
            if (subviews.Remove(view))
            {
                subviews.Insert(0, view);
            }
        }

        /// <summary>
        /// Converts a rectangle through the superview chain; toView null means the window.
        /// </summary>
        public CGRect ConvertRectToView(CGRect rect, UIView toView)
        {
            // Only frame origins are summed here; UIKit also applies each view's transform and
            // bounds origin, which this stub ignores.
            for (UIView view = this; view != null; view = view.Superview)
            {
                if (view == toView)
                {
                    return rect;
                }
                if (view.Superview != null)
                {
                    rect.X += view.Frame.X;
                    rect.Y += view.Frame.Y;
                }
            }
            CGRect target = toView == null ? new CGRect() : toView.ConvertRectToView(new CGRect(), null);
            rect.X -= target.X;
            rect.Y -= target.Y;
            return rect;
        }

        /// <summary>
        /// The end state is set at once; the completion runs on the main run loop after the
        /// duration.
        /// </summary>
        public static void Animate(double duration, double delay, UIViewAnimationOptions options, Action animation, Action completion)
        {
            animation();
            if (completion != null)
            {
                NSRunLoop.Main.Post(completion, duration + delay);
            }
        }

        /// <summary>
        /// finished is always true here, unlike UIKit, which passes false when the animation is cut
        /// short.
        /// </summary>
        public static void AnimateNotify(double duration, double delay, UIViewAnimationOptions options, Action animation, UICompletionHandler completion)
        {
            Animate(duration, delay, options, animation, completion == null ? null : () => completion(true));
        }

        /// <summary>
        /// These calls do nothing in this stub, so changes made between BeginAnimations and
        /// CommitAnimations take effect at once, where UIKit would animate them.
        /// </summary>
        public static void BeginAnimations(string animationID)
        {
        }

        public static void SetAnimationCurve(UIViewAnimationCurve curve)
        {
        }

        public static void SetAnimationDuration(double duration)
        {
        }

        /// <summary>
        /// A flip redraws the view in place, so its state does not change.
        /// </summary>
        public static void SetAnimationTransition(UIViewAnimationTransition transition, UIView forView, bool cache)
        {
        }

        public static void CommitAnimations()
        {
        }
    }

    public class UIColor : NSObject
    {
        public UIColor(nfloat red, nfloat green, nfloat blue, nfloat alpha)
        {
            CGColor = new CGColor(red, green, blue, alpha);
        }

        public static UIColor FromRGBA(byte red, byte green, byte blue, byte alpha)
        {
            return new UIColor(red / 255f, green / 255f, blue / 255f, alpha / 255f);
        }

        public static UIColor Gray
        {
            get { return new UIColor(0.5f, 0.5f, 0.5f, 1); }
        }

        public CGColor CGColor { get; }
    }

    [Flags]
    public enum UIRectCorner : ulong
    {
        TopLeft = 1,
        TopRight = 2,
        BottomLeft = 4,
        BottomRight = 8,
        AllCorners = ~0UL,
    }

    public class UIBezierPath : NSObject
    {
        /// <summary>
        /// Returns an empty path, ignoring the rect, corners and radii, unlike UIKit, which
        /// outlines the rectangle with those corners rounded.
        /// </summary>
        public static UIBezierPath FromRoundedRect(CGRect rect, UIRectCorner corners, CGSize radii)
        {
            return new UIBezierPath { CGPath = new CGPath() };
        }

        public CGPath CGPath { get; private set; }
    }

    /// <summary>
    /// The device runs iOS 13.0.
    /// </summary>
    public class UIDevice : NSObject
    {
        public static UIDevice CurrentDevice { get; } = new UIDevice();

        public bool CheckSystemVersion(int major, int minor)
        {
            return new Version(13, 0) >= new Version(major, minor);
        }
    }

    public class UIButtonEventArgs : EventArgs
    {
        public UIButtonEventArgs(nint buttonIndex)
        {
            ButtonIndex = buttonIndex;
        }

        public nint ButtonIndex { get; }
    }

    public class UIAlertView : UIView
    {
        readonly List<string> buttons = new List<string>();

        /// <summary>
        /// The alert on screen, where a user's tap lands; null when none is shown.
        /// </summary>
        public static UIAlertView Current { get; private set; }

        public string Title { get; set; }
        public string Message { get; set; }
        public event EventHandler<UIButtonEventArgs> Clicked;

        public nint AddButton(string title)
        {
            buttons.Add(title);
            return buttons.Count - 1;
        }

        public void Show()
        {
            Current = this;
        }

        /// <summary>
        /// Raises Clicked with the index, as a tap on that button does, and hides the alert.
        /// </summary>
        public void DismissWithClickedButtonIndex(nint index, bool animated)
        {
            if (Current == this)
            {
                Current = null;
            }
            Clicked?.Invoke(this, new UIButtonEventArgs(index));
        }
    }

    public class UISlider : UIView
    {
        /// <summary>
        /// Setting Value directly does not clamp here, and SetValue clamps to a fixed 0 to 1; UIKit
        /// clamps both to the slider's minimum and maximum, 0 and 1 by default.
        /// </summary>
        public float Value { get; set; }

        public void SetValue(float value, bool animated)
        {
            Value = Math.Clamp(value, 0, 1);
        }
    }

    public class UITextField : UIView
    {
    }

    public class UIScrollView : UIView
    {
        public CGSize ContentSize { get; set; }
        public bool Bounces { get; set; } = true;
    }

    /// <summary>
    /// The screen's size in points comes from the setting SCREEN_SIZE, "WxH", default 375x812.
    /// </summary>
    public class UIScreen : NSObject
    {
        public static UIScreen MainScreen { get; } = new UIScreen();

        public CGRect Bounds
        {
            get
            {
                string[] size = (Environment.GetEnvironmentVariable("SCREEN_SIZE") ?? "375x812").Split('x');
                return new CGRect(0, 0, int.Parse(size[0]), int.Parse(size[1]));
            }
        }
    }

    public enum UIApplicationState : long
    {
        Active,
        Background = 2,
    }

    public enum UIStatusBarStyle : long
    {
        Default,
        LightContent,
    }

    public class UIApplicationDelegate : UIResponder
    {
        public virtual UIWindow Window { get; set; }

        public virtual bool FinishedLaunching(UIApplication application, NSDictionary launchOptions)
        {
            return false;
        }

        public virtual void WillTerminate(UIApplication application)
        {
        }
    }

    public class UIApplication : UIResponder
    {
        public static UIApplication SharedApplication { get; } = new UIApplication();

        public UIWindow KeyWindow { get; internal set; }

        /// <summary>
        /// Settable here, as the system would change it.
        /// </summary>
        public UIApplicationState ApplicationState { get; set; }

        public UIStatusBarStyle StatusBarStyle { get; set; }

        public UIApplicationDelegate Delegate { get; private set; }

        /// <summary>
        /// Launches the delegate, then runs the main run loop on this thread until SIGINT or
        /// SIGTERM, when the delegate is told that the app terminates.
        /// </summary>
        public static void Main(string[] args, Type principalClass, Type delegateClass)
        {
            UIApplication application = SharedApplication;
            application.Delegate = (UIApplicationDelegate)Activator.CreateInstance(delegateClass);
            application.Delegate.FinishedLaunching(application, null);
            bool stopped = false;
            Action<PosixSignalContext> stop = context =>
            {
                context.Cancel = true;
                Volatile.Write(ref stopped, true);
            };
            using (PosixSignalRegistration.Create(PosixSignal.SIGINT, stop))
            using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, stop))
            {
                while (!Volatile.Read(ref stopped))
                {
                    NSRunLoop.Main.RunUntil(NSDate.FromTimeIntervalSinceNow(0.2));
                }
            }
            application.Delegate.WillTerminate(application);
        }
    }

    public class UIViewController : UIResponder
    {
        UIView view;

        /// <summary>
        /// Made on first access with the screen's frame, then ViewDidLoad runs.
        /// </summary>
        public UIView View
        {
            get
            {
                if (view == null)
                {
                    view = new UIView(UIScreen.MainScreen.Bounds);
                    ViewDidLoad();
                }
                return view;
            }
        }

        public virtual void ViewDidLoad()
        {
        }

        public UIViewController PresentedViewController { get; private set; }

        /// <summary>
        /// The completion runs at once and no view is shown in this stub; UIKit calls it only after
        /// the presentation has finished.
        /// </summary>
        public void PresentViewController(UIViewController viewControllerToPresent, bool animated, Action completionHandler)
        {
            PresentedViewController = viewControllerToPresent;
            completionHandler?.Invoke();
        }
    }

    public class UINavigationController : UIViewController
    {
        readonly List<UIViewController> stack = new List<UIViewController>();

        public UINavigationController(UIViewController rootViewController)
        {
            stack.Add(rootViewController);
        }

        public void PushViewController(UIViewController viewController, bool animated)
        {
            stack.Add(viewController);
        }

        public UIViewController VisibleViewController
        {
            get { return stack[stack.Count - 1]; }
        }
    }

    public class UITabBarController : UIViewController
    {
        public UIViewController[] ViewControllers { get; set; }
        public nint SelectedIndex { get; set; }

        public UIViewController SelectedViewController
        {
            get { return ViewControllers[(int)SelectedIndex]; }
        }
    }

    public class UIWindow : UIView
    {
        UIViewController rootViewController;

        public UIWindow(CGRect frame) : base(frame)
        {
        }

        public UIViewController RootViewController
        {
            get
            {
                return rootViewController;
            }
            // A new root's view is added on top of any earlier one, which stays, and null throws
            // here; UIKit swaps the old root's view out and accepts null.
            set
            {
                rootViewController = value;
                AddSubview(value.View);
            }
        }

        public void MakeKeyAndVisible()
        {
            UIApplication.SharedApplication.KeyWindow = this;
            Hidden = false;
        }
    }
}
