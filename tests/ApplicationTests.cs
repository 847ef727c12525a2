/*
 * Exercises the app's Application helpers and its network and Wi-Fi classes against the stub
 * frameworks, steering the stubs through process environment settings such as SCREEN_SIZE,
 * DEVICE_MODEL, NETWORK and LOCATION. withSetting sets one such variable only for the length of an
 * action, so each test sees the stub defaults outside its own block. The test thread counts as the
 * main thread, and work queued to it from elsewhere runs only when TestSupport.Pump is called.
 * Tests that change the shared exception hook or root layout put them back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using CoreLocation;
using Shared;
using Shared.Net;
using UIKit;
using Xunit;

namespace App.Tests
{
    public class ApplicationTests
    {
        /// <summary>
        /// Runs the action with a setting of the stand-in device, then puts the setting back.
        /// </summary>
        static void withSetting(string name, string value, Action action)
        {
            // before is null when the variable was unset; setting null deletes it again, so the
            // stub falls back to its default instead of keeping the test's value.
            string before = Environment.GetEnvironmentVariable(name);
            Environment.SetEnvironmentVariable(name, value);
            try
            {
                action();
            }
            finally
            {
                Environment.SetEnvironmentVariable(name, before);
            }
        }

        [Fact]
        public void ScreenSizesScaleFromTheDesign()
        {
            TestSupport.NewPage();
            Assert.Equal((375, 812), (Application.CurrentWidth, Application.CurrentHeight));
            // With the default 375x812 screen these asserts pin the scale: 1136 units of height
            // map to the full 812 points, 1920 units of width to the full 375, GetMinReal(1136)
            // matches the height result, and GetMinRealAverage(100) gives 30.
            Assert.Equal(812, Application.GetRealHeight(1136));
            Assert.Equal(375, Application.GetRealWidth(1920));
            Assert.Equal(812, Application.GetMinReal(1136));
            Assert.Equal(30, Application.GetMinRealAverage(100));

            Assert.True(Application.IsFullScreen);
            // 812 and 896 points tall count as full screen, while 375x667 does not.
            withSetting("SCREEN_SIZE", "414x896", () => Assert.True(Application.IsFullScreen));
            withSetting("SCREEN_SIZE", "375x667", () => Assert.False(Application.IsFullScreen));
        }

        [Fact]
        public void PhoneTypeIsTheModelsMajorNumber()
        {
            withSetting("DEVICE_MODEL", "iPhone10,3", () => Assert.Equal(10, Application.PhoneType));
            // A model string without a number, such as x86_64, and a device with no model both
            // fall back to 1.0.
            withSetting("DEVICE_MODEL", "x86_64", () => Assert.Equal(1.0, Application.PhoneType));
            withSetting("DEVICE_MODEL", "none", () => Assert.Equal(1.0, Application.PhoneType));
        }

        [Fact]
        public void RunOnMainThreadRunsThereAndReportsFailures()
        {
            TestSupport.NewPage();
            int mainThread = Environment.CurrentManagedThreadId;
            List<int> ranOn = new List<int>();
            // Called from the main thread itself, the action runs before RunOnMainThread returns,
            // as the assert right after it shows.
            Application.RunOnMainThread(() => ranOn.Add(Environment.CurrentManagedThreadId));
            Assert.Equal(new[] { mainThread }, ranOn);

            Thread other = new Thread(() => Application.RunOnMainThread(() => ranOn.Add(Environment.CurrentManagedThreadId)));
            other.Start();
            other.Join();
            // From another thread the action is only queued: after Join nothing new has run, and
            // only Pump runs it, on the test thread.
            Assert.Single(ranOn);
            TestSupport.Pump();
            Assert.Equal(new[] { mainThread, mainThread }, ranOn);

            // The hook is global, so it is saved here and restored in finally for other tests.
            Action<Exception> hook = CommonClass.ExcptionEvent;
            Exception reported = null;
            CommonClass.ExcptionEvent = e => reported = e;
            try
            {
                // A throwing action does not fail the test; its exception reaches ExcptionEvent
                // instead of the caller.
                Application.RunOnMainThread(() => throw new InvalidOperationException("boom"));
                Assert.Equal("boom", reported.Message);

                // Before the root view is set, a call from another thread reports there that
                // the main thread cannot be reached.
                typeof(Application).GetField("rootFrameLayout", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                other = new Thread(() => Application.RunOnMainThread(() => ranOn.Add(0)));
                other.Start();
                other.Join();
                Assert.IsType<NullReferenceException>(reported);
            }
            finally
            {
                CommonClass.ExcptionEvent = hook;
                // NewPage runs again because rootFrameLayout was nulled above, so later tests do
                // not start without it.
                TestSupport.NewPage();
            }
        }

        [Fact]
        public void CurrentScreenIsTheOneOnTop()
        {
            UIViewController root = new UIViewController();
            UIWindow window = new UIWindow(UIScreen.MainScreen.Bounds) { RootViewController = root };
            window.MakeKeyAndVisible();
            Assert.Same(root, Application.currentVC);

            UIViewController first = new UIViewController(), second = new UIViewController();
            UINavigationController navigation = new UINavigationController(first);
            navigation.PushViewController(second, false);
            UITabBarController tabs = new UITabBarController() { ViewControllers = new[] { new UIViewController(), navigation }, SelectedIndex = 1 };
            // currentVC follows the chain: root presents tabs, tabs select index 1, the navigation
            // controller, and its visible top is second, so second is expected.
            root.PresentViewController(tabs, false, null);
            Assert.Same(second, Application.currentVC);
        }

        [Fact]
        public void StatusBarTextBlackIsTheDefaultStyle()
        {
            // true (black text) maps to the Default style, false to LightContent.
            Application.SetStatusBarTextBlack(true);
            Assert.Equal(UIStatusBarStyle.Default, UIApplication.SharedApplication.StatusBarStyle);
            Application.SetStatusBarTextBlack(false);
            Assert.Equal(UIStatusBarStyle.LightContent, UIApplication.SharedApplication.StatusBarStyle);
        }

        [Fact]
        public void GpsFixesReachLocationAction()
        {
            TestSupport.NewPage();
            List<(double, double)> fixes = new List<(double, double)>();
            Application.LocationAction = (latitude, longitude) => fixes.Add((latitude, longitude));
            withSetting("LOCATION", "31.23,121.47", () =>
            {
                Application.CurrentGpsUseMode = Application.GpsUseMode.Always;
                Application.StartGPSLocationService();
                Assert.Equal(CLAuthorizationStatus.AuthorizedAlways, MyCLLocationManager.Instance.AuthorizationStatus);
                // Stopping before the second Pump means the second start delivers no fix, so only
                // the pair from the first start reaches LocationAction.
                TestSupport.Pump();
                Application.CurrentGpsUseMode = Application.GpsUseMode.WhenInUse;
                Application.StartGPSLocationService();
                Assert.Equal(CLAuthorizationStatus.AuthorizedWhenInUse, MyCLLocationManager.Instance.AuthorizationStatus);
                Application.StopGPSLocationService();
                TestSupport.Pump();
            });
            Assert.Equal(new[] { (31.23, 121.47) }, fixes);

            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            // Without the LOCATION setting both start and stop print the message line once each;
            // the expected text assumes "\n" as Environment.NewLine, which StringWriter uses.
            Console.SetOut(log);
            try
            {
                Application.StartGPSLocationService();
                Application.StopGPSLocationService();
                TestSupport.Pump();
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Equal("没权限\n没权限\n", log.ToString());
            Assert.Single(fixes);
        }

        [Fact]
        public void NetworkStateAndAddresses()
        {
            // NETWORK unset means wifi in the stub, so IsWifi holds; cellular clears it and none
            // makes the network unreachable.
            Assert.True(Application.IsWifi);
            withSetting("NETWORK", "cellular", () =>
            {
                Assert.False(Application.IsWifi);
                Assert.Equal(MyNetworkStatus.ReachableViaCarrierDataNetwork, MyReachability.InternetConnectionStatus());
            });
            withSetting("NETWORK", "none", () => Assert.Equal(MyNetworkStatus.NotReachable, MyReachability.InternetConnectionStatus()));

            Assert.Equal("127.0.0.1", NetWiFi.GetIPAddress());
            Assert.Equal(IPAddress.Loopback, new NetWiFi().IpAddress);
            Assert.Equal(IPAddress.Parse("127.255.255.255"), new NetWiFi().BroadcastIpAddress);
        }

        [Fact]
        public void ConnectToWifiTakesAlreadyJoinedAsSuccess()
        {
            List<bool> results = new List<bool>();
            // Callbacks fire before ConnectToWifi returns, so results keeps call order: a new
            // network, "Home" twice (the second already joined), an open network with no password
            // all succeed, and an empty name fails.
            WifiUtil.Instance.ConnectToWifi(results.Add, "Speaker-" + Guid.NewGuid(), "secret");
            WifiUtil.Instance.ConnectToWifi(results.Add, "Home", "secret");
            WifiUtil.Instance.ConnectToWifi(results.Add, "Home", "secret");
            WifiUtil.Instance.ConnectToWifi(results.Add, "Open");
            WifiUtil.Instance.ConnectToWifi(results.Add, "");
            Assert.Equal(new[] { true, true, true, true, false }, results);
        }
    }
}
