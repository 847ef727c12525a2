using Foundation;
using UIKit;

namespace com.renveto.on
{
    public class AppDelegate : UIApplicationDelegate
    {
        public override UIWindow Window { get; set; }

        public override bool FinishedLaunching(UIApplication application, NSDictionary launchOptions)
        {
            // Window keeps the reference, without which the window would be released and nothing
            // shown.
            Window = new UIWindow(UIScreen.MainScreen.Bounds);
            Window.RootViewController = new BaseViewController();
            Window.MakeKeyAndVisible();
            return true;
        }

        public override void WillTerminate(UIApplication application)
        {
            Server.Stop();
        }
    }
}
