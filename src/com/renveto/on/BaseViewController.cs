using CoreGraphics;
using MediaPlayer;
using Shared;
using Shared.Net;
using UIKit;

namespace com.renveto.on
{
    /// <summary>
    /// The app's root screen; loading it starts the app's services.
    /// </summary>
    public class BaseViewController : UIViewController
    {
        /// <summary>
        /// Holds the system volume slider that Volume sets.
        /// </summary>
        public static MPVolumeView MPVolumeView;

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // Kept off screen: it is only there for its slider.
            MPVolumeView = new MPVolumeView(new CGRect(-1000, -1000, 100, 40));
            View.AddSubview(MPVolumeView);
            Application.RootFrameLayout = View;
            Volume.Init();
            Server.Start(new NetWiFi().IpAddress);
            if (Application.IsGpsEnable)
            {
                Application.StartGPSLocationService();
            }
        }
    }
}
