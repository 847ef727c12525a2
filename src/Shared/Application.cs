/*
 * Holds app-wide static state for an iOS UI layer: screen scaling, main-thread dispatch, location
 * updates, the current view controller and a set of feature flags. RootFrameLayout must be
 * assigned first, on the main thread. That setter records the main thread's id, stores the screen
 * size as CurrentWidth and CurrentHeight, and builds MainPage around the view. The scale
 * properties divide the fixed design size by that current size, and the GetReal helpers divide
 * design-space values by those scales to get on-screen sizes. RunOnMainThread depends on both the
 * recorded thread id and RootFrameLayout to dispatch.
 */
using System;
using System.Threading;
using UIKit;
using Xamarin.Essentials;

namespace Shared
{
    /// <summary>
    /// 应用程序类
    /// </summary>
    public static class Application
    {
        public static bool IsFullScreen
        {
            get
            {
                // Only these two exact bounds sizes in points give true; any other size, including
                // either of these rotated, gives false.
                if (UIScreen.MainScreen.Bounds.Size.Width == 375 && UIScreen.MainScreen.Bounds.Size.Height == 812)
                {
                    return true;
                }
                if (UIScreen.MainScreen.Bounds.Size.Width == 414 && UIScreen.MainScreen.Bounds.Size.Height == 896)
                { 
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Major number from the model code, for example "iPhone10,3" gives 10. A code that does
        /// not parse gives 1.0, as a missing model does.
        /// </summary>
        public static double PhoneType
        {
            get
            {
                var modelCode = DeviceInfo.Model;
                if (modelCode == null)
                {
                    return 1.0;
                }
                // A code without the iPhone prefix, such as one starting with iPad, keeps letters
                // in front of the number, so parsing fails and the result is 1.0.
                var modelStr = modelCode.Replace("iPhone", "").Split(',')[0];
                double model;
                if (!double.TryParse(modelStr, out model))
                {
                    return 1.0;
                }
                return model;
            }
        }

        /// <summary>
        /// 是否开启间断的GPS定位功能
        /// 
        /// 默认开启
        /// </summary>
        public static bool IsGpsEnable = true;
        /// <summary>
        /// StartGPSLocationService reads this to choose which authorization to request.
        /// </summary>
        public static GpsUseMode CurrentGpsUseMode = GpsUseMode.WhenInUse;
        /// <summary>
        /// 是否开启有音乐时播放misc.PCM开关
        /// 
        /// 默认开启
        /// </summary>
        public static bool IsMusicEnable = true;
        /// <summary>
        /// 是否使用密码框键盘样式，只针对ios,默认开启，建议开启，使用系统键盘，防止外部捕获键盘
        /// 
        /// 默认开启
        /// </summary>
        public static bool IsEditTextContentTypePassword = true;
        /// <summary>
        /// 默认字体大小
        /// </summary>
        public static int FontSize = 18;
        /// <summary>
        /// 是否使用华文细黑
        /// </summary>
        public static bool IsUsePingFang = false;
        public static readonly Device DeviceType = Device.Ios;
        /// <summary>
        /// The design-space size in which every value passed to the GetReal helpers is expressed.
        /// </summary>
        public static int DesignWidth = 1920, DesignHeight = 1136;
        public enum GpsUseMode
        {
            Always,
            WhenInUse,
        };
        /// <summary>
        /// Zero until RootFrameLayout is set; the scale properties divide by these.
        /// </summary>
        public static int CurrentWidth, CurrentHeight;
        private static int mainThreadId;
        private static UIView rootFrameLayout;

        public static int GetRealHeight(int height)
        {
            // For example, with a 375 by 812 root view, WidthScale is 1920/375 = 5.12, so
            // GetRealWidth(960) gives 187 after truncation toward zero.
            return (int)(height / HeightScale);
        }

        public static int GetRealWidth(int width)
        {
            return (int)(width / WidthScale);
        }
        /// <summary>
        /// 让软键盘消失
        /// </summary>
        public static void HideSoftInput()
        {
            // Clearing focus on the single EditText instance dismisses the keyboard; with no
            // instance, nothing happens.
            if (EditText.Instance != null)
            {
                EditText.Instance.Foucs = false;
            }
        }
        /// <summary>
        /// 除以宽和高按小的那个比值
        /// </summary>
        /// <param name="widthOrHeight"></param>
        /// <returns></returns>
        public static int GetMinReal(int widthOrHeight)
        {
            // Dividing by the smaller scale gives the larger result: with scales of 5.12 and about
            // 1.40, 100 becomes 71.
            return (int)(widthOrHeight / MinScale);
        }
        /// <summary>
        /// 加除以平均值后的分辨率
        /// </summary>
        /// <param name="widthOrHeight"></param>
        /// <returns></returns>
        public static int GetMinRealAverage(int widthOrHeight)
        {
            // With the same scales the average is about 3.26, so 100 becomes 30.
            return (int)(widthOrHeight / AverageScale);
        }
        /// <summary>
        /// 在主进程执行
        /// </summary>
        /// <param name="action"></param>
        public static void RunOnMainThread(Action action)
        {
            try
            {
                // On the recorded main thread the action runs at once, and a null action is
                // skipped; from any other thread it is queued on the root view.
                if (Thread.CurrentThread.ManagedThreadId == mainThreadId)
                {
                    if (action != null)
                    {
                        action.Invoke();
                    }
                }
                else
                {
                    RootFrameLayout.InvokeOnMainThread(action);
                }
            }
            catch (Exception e)
            {
                // Exceptions are reported on the main thread; a failure while reporting is only
                // written to the console. Before RootFrameLayout is set the main thread cannot be
                // reached, so the report is made on this thread.
                Action report = () =>
                {
                    try
                    {
                        CommonClass.ExcptionEvent(e);
                    }
                    catch (Exception exx)
                    {
                        Console.WriteLine("主线程异常：" + exx.Message);
                    }
                };
                if (RootFrameLayout == null)
                {
                    report();
                }
                else
                {
                    // On the main thread this runs the report at once, and elsewhere it queues it;
                    // the report catches its own exceptions.
                    RunOnMainThread(report);
                }
            }

        }
        public static bool IsWifi
        {
            get
            {
                return MyReachability.InternetConnectionStatus() == MyNetworkStatus.ReachableViaWiFiNetwork;
            }
        }
        public static float WidthScale
        {
            get
            {
                // Multiplying by 1f forces float division. Before CurrentWidth is set the divisor
                // is 0, so the result is infinity.
                return (DesignWidth * 1f) / CurrentWidth;
            }
        }
        public static float HeightScale
        {
            get
            {
                return (DesignHeight * 1f) / CurrentHeight;
            }
        }

        public static float MinScale
        {
            get
            {
                // Returns the smaller scale; when the two are equal, HeightScale is returned.
                if (WidthScale >= HeightScale)
                {
                    return HeightScale;
                }
                return WidthScale;
            }
        }
        public static float AverageScale
        {
            get
            {
                return (WidthScale + HeightScale) / 2;
            }
        }

        public static FrameLayout MainPage
        {
            get;
            private set;
        }
        public static UIView RootFrameLayout
        {
            get
            {
                return rootFrameLayout;
            }
            set
            {
                // Whichever thread assigns this property becomes the main thread for
                // RunOnMainThread, so it must be assigned from the UI thread.
                mainThreadId = Thread.CurrentThread.ManagedThreadId;
                rootFrameLayout = value;
                CurrentWidth = (int)value.Frame.Width;
                RENVETOUtils.WriteLine("3========" + CurrentWidth.ToString());
                CurrentHeight = (int)value.Frame.Height;
        
                // MainPage takes the root view's size and gets a parent RootView of the same size,
                // then Refresh lays it out.
                MainPage = new FrameLayout(value)
                {
                    Width = (int)value.Frame.Width,
                    Height = (int)value.Frame.Height,
                    Parent = new RootView()
                    {
                        Width = (int)value.Frame.Width,
                        Height = (int)value.Frame.Height
                    }
                };
                MainPage.Refresh();

            }
        }

        public static string Skin;
        /// <summary>
        /// 加载图片沙盒路径
        /// </summary>
        /// <value>The root path image.</value>
        public static string RootPathImage { get { return RootPath + "Phone/"; } }

        public static bool IsPad
        {
            get
            {
                // Always false.
                return false;
            }

        }
        public static string RootPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/";
        public static Action<Double, Double> LocationAction;

        public static UIViewController currentVC
        {
            get { 
                // The search starts from the key window's root controller; with no key window,
                // this line throws.
                return getCurrentVCFrom(UIApplication.SharedApplication.KeyWindow.RootViewController);
            }
        }
        private static UIViewController getCurrentVCFrom(UIViewController rootVC) 
        {
            // Only one presented controller is followed at each level, but the recursion repeats
            // this check on every controller it descends into.
            if (rootVC.PresentedViewController != null)
            {
                rootVC = rootVC.PresentedViewController;
            }
            UIViewController vc;
            // Compares exact types, so a subclass of UITabBarController or UINavigationController
            // is returned as it is, without descending into it.
            if (rootVC.GetType() == typeof(UITabBarController))
            {
                vc = getCurrentVCFrom((rootVC as UITabBarController).SelectedViewController);
            }
            else if (rootVC.GetType() == typeof(UINavigationController))
            {
                vc = getCurrentVCFrom((rootVC as UINavigationController).VisibleViewController);
            }
            else
            {
                vc = rootVC;
            }
            return vc;
        }

        public static void StartGPSLocationService()
        {
            if (MyCLLocationManager.Instance.IsLocationServicesEnabled)
            {

                // Requests the authorization that matches CurrentGpsUseMode before starting
                // updates; when location services are off, only a log line is written.
                switch (CurrentGpsUseMode)
                {
                    case GpsUseMode.Always:
                        MyCLLocationManager.Instance.RequestAlwaysAuthorization();
                        break;
                    case GpsUseMode.WhenInUse:
                        MyCLLocationManager.Instance.RequestWhenInUseAuthorization();
                        break;
                }
                MyCLLocationManager.Instance.StartUpdatingLocation();
            }
            else
            {
                RENVETOUtils.WriteLine("没权限");
            }
        }
        public static void CheckLocationPermission()
        {
        }

        public static void StopGPSLocationService()
        {
            if (MyCLLocationManager.Instance.IsLocationServicesEnabled)
            {
                MyCLLocationManager.Instance.StopUpdatingLocation();
            }
            else
            {
                RENVETOUtils.WriteLine("没权限");
            }
        }

        /// <summary>
        /// With isBlack true this sets Default, which gives dark text; false sets LightContent.
        /// </summary>
        public static void SetStatusBarTextBlack(bool isBlack) {
            if (isBlack)
            {
                UIApplication.SharedApplication.StatusBarStyle = UIStatusBarStyle.Default;
            }
            else {
                UIApplication.SharedApplication.StatusBarStyle = UIStatusBarStyle.LightContent;
            }

          
          
        }
    }
}
