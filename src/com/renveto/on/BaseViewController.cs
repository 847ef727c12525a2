using MediaPlayer;
using UIKit;

namespace com.renveto.on
{
    /// <summary>
    /// The app's root screen.
    /// </summary>
    public class BaseViewController : UIViewController
    {
        /// <summary>
        /// Holds the system volume slider that Volume sets.
        /// </summary>
        public static MPVolumeView MPVolumeView;
    }
}
