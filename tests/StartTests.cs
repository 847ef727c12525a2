/*
 * Runs the app as a whole. In one test it is a separate process that prints a startup line, is
 * sent SIGINT, and must print its stop line and exit. The other tests launch it in-process through
 * AppDelegate, then check the root page and the bridge between Volume.MusicVolume, the system
 * volume slider and Volume.VolumeChange. launch is their shared setup: it picks a free port,
 * launches, and waits until a cached file is served.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using com.renveto.on;
using Foundation;
using Shared;
using UIKit;
using Xunit;

namespace App.Tests
{
    public class StartTests
    {
        static readonly string volumeNotification = "AVSystemController_SystemVolumeDidChangeNotification";

        /// <summary>
        /// Posts the system volume notification as the OS would, with an audio category and a level
        /// from 0 to 1 in userInfo; the tests below vary both.
        /// </summary>
        static void postSystemVolume(double volume, string category)
        {
            NSDictionary userInfo = NSDictionary.FromObjectsAndKeys(
                new NSObject[] { new NSString(category), new NSNumber(volume) },
                new NSObject[] { new NSString("AVSystemController_AudioCategoryNotificationParameter"), new NSString("AVSystemController_AudioVolumeNotificationParameter") });
            NSNotificationCenter.DefaultCenter.PostNotificationName(volumeNotification, null, userInfo);
        }

        [Fact]
        public void RunsUntilInterruptedAndStopsTheServer()
        {
            ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "App.dll"))
            {
                RedirectStandardOutput = true,
            };
            using Process app = Process.Start(start);
            string line;
            // Skips any other output until a line with the startup prefix or the end of the
            // stream; a null line then fails the equality check.
            while ((line = app.StandardOutput.ReadLine()) != null && !line.StartsWith("音乐服务启动"))
            {
            }
            Assert.Equal("音乐服务启动成功!", line);
            Assert.False(app.HasExited);

            // Sends SIGINT through the kill command, as Ctrl+C would. The app must exit within 10
            // seconds, and what it prints after startup must be only the stop line.
            Process.Start("kill", $"-INT {app.Id}").WaitForExit();
            Assert.True(app.WaitForExit(10000));
            Assert.Equal("音乐服务停止!", app.StandardOutput.ReadToEnd().Trim());
        }

        /// <summary>
        /// Launches the app as iOS does and waits until its music server serves a cached file.
        /// </summary>
        static async Task<AppDelegate> launch()
        {
            // The port is chosen before FinishedLaunching so that the server started during launch
            // listens where ServerTests.Fetch looks.
            Server.Port = TestSupport.FreePort();
            AppDelegate appDelegate = new AppDelegate();
            Assert.True(appDelegate.FinishedLaunching(UIApplication.SharedApplication, null));
            string caches = TestSupport.Caches;
            File.WriteAllText(Path.Combine(caches, "start.mp3"), "started");
            using HttpClient client = new HttpClient();
            Assert.Equal("started", await ServerTests.Fetch(client, "start.mp3"));
            return appDelegate;
        }

        [Fact]
        public async Task LaunchShowsTheMainPageAndServes()
        {
            AppDelegate appDelegate = await launch();
            // WillTerminate runs right after launch; the root view and main page checked below
            // must still be in place after it.
            appDelegate.WillTerminate(UIApplication.SharedApplication);
            UIView root = UIApplication.SharedApplication.KeyWindow.RootViewController.View;
            Assert.Same(root, Application.RootFrameLayout);
            Assert.Same(root, Application.MainPage.RealView.Superview);
            Assert.Equal(375, Application.MainPage.Width);
            Assert.Equal(812, Application.MainPage.Height);
        }

        [Fact]
        public async Task VolumeBridgesTheSystemSlider()
        {
            AppDelegate appDelegate = await launch();
            appDelegate.WillTerminate(UIApplication.SharedApplication);
            // The slider is the first subview of the volume view. Setting MusicVolume moves it on
            // a 0 to 1 scale, so 30 becomes 0.3.
            UISlider slider = (UISlider)BaseViewController.MPVolumeView.Subviews[0];
            int reported = -1;
            Volume.VolumeChange = value => reported = value;

            Volume.MusicVolume = 30;
            Assert.Equal(0.3f, slider.Value);
            // A notification carrying the level the app itself just set is not passed on to
            // VolumeChange, so reported stays -1.
            postSystemVolume(0.3, "Audio/Video");
            Assert.Equal(-1, reported);
            Volume.MusicVolume = 50;
            Assert.Equal(0.5f, slider.Value);
            postSystemVolume(0.5, "Audio/Video");
            Assert.Equal(-1, reported);

            // A level that differs from the last one set counts as a user change: 0.3 is reported
            // as 30.
            postSystemVolume(0.3, "Audio/Video");
            Assert.Equal(30, reported);
            Volume.MusicVolume = 80;
            Assert.Equal(0.5f, slider.Value);

            // None of these three may be reported: a non-media category, a notification with no
            // category, and one posted while the app is in the background. reported must stay 30.
            postSystemVolume(0.7, "Ringtone");
            NSNotificationCenter.DefaultCenter.PostNotificationName(volumeNotification, null, NSDictionary.FromObjectsAndKeys(
                new NSObject[] { new NSNumber(0.6) }, new NSObject[] { new NSString("AVSystemController_AudioVolumeNotificationParameter") }));
            UIApplication.SharedApplication.ApplicationState = UIApplicationState.Background;
            postSystemVolume(0.9, "Audio/Video");
            UIApplication.SharedApplication.ApplicationState = UIApplicationState.Active;
            Assert.Equal(30, reported);
        }
    }
}
