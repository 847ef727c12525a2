using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using CoreGraphics;
using Foundation;
using Shared;
using UIKit;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace App.Tests
{
    static class TestSupport
    {
        /// <summary>
        /// Gives the app a home of its own before any of its code runs: RootPath, its Documents
        /// folder, and the Caches folder lie under it.
        /// </summary>
        [ModuleInitializer]
        internal static void NewHome()
        {
            string home = Path.Combine(Path.GetTempPath(), "app-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            Environment.SetEnvironmentVariable("HOME", home);
        }

        /// <summary>
        /// The Caches folder that the music server serves from.
        /// </summary>
        internal static string Caches
        {
            get { return NSSearchPath.GetDirectories(NSSearchPathDirectory.CachesDirectory, NSSearchPathDomain.User, true)[0]; }
        }

        internal static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Sets a new root view of 375x812 points on this thread, as the root screen does, and
        /// gives its main page.
        /// </summary>
        internal static FrameLayout NewPage()
        {
            Application.RootFrameLayout = new UIView(new CGRect(0, 0, 375, 812));
            return Application.MainPage;
        }

        /// <summary>
        /// Runs the main run loop on this thread for a while.
        /// </summary>
        internal static void Pump(double seconds = 0.05)
        {
            NSRunLoop.Main.RunUntil(NSDate.FromTimeIntervalSinceNow(seconds));
        }
    }
}
