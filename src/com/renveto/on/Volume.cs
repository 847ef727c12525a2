using System;
using Foundation;
using UIKit;

namespace com.renveto.on {
    /// <summary>
    /// Bridges system volume to the app in the 0 to 100 range, in both directions.
    /// </summary>
    public static class Volume
    {
        /// <summary>
        /// Receives the new volume as an int from 0 to 100; only user-driven changes seen by the
        /// observer reach it.
        /// </summary>
        public static Action<int> VolumeChange;
        /// <summary>
        /// Time of the last system volume notification other than the echo of the app's own
        /// setting; MinValue lets the first set go through.
        /// </summary>
        private static DateTime dateTime = DateTime.MinValue;

        private static float beforeVolume;

        /// <summary>
        /// Setting is ignored within 2 seconds of a system volume change, so the app does not
        /// overwrite what the user just did with the hardware buttons.
        /// </summary>
        public static int MusicVolume {
            set {

                if ((DateTime.Now - dateTime).TotalMilliseconds < 2000) {
                    return;
                }
                // Volume is changed by finding the UISlider inside the MPVolumeView; if none is
                // found nothing happens.
                foreach (var item in BaseViewController.MPVolumeView.Subviews) {
                    // Matches the exact runtime class name, so a subclass of UISlider would not
                    // match.
                    if (item.GetType().Name=="UISlider") {
                        (item as UISlider).SetValue((float)Math.Round((value/100f), 2, MidpointRounding.AwayFromZero), false);
                        // Remembered so the notification that follows this programmatic change is
                        // not reported back through VolumeChange.
                        beforeVolume = (item as UISlider).Value;
                        return;
                    }
                }
                
            }
        }

        public static void Init() {
            // Listens for a private system notification name; the user info keys below come from
            // it too.
            NSNotificationCenter.DefaultCenter.AddObserver(new NSString("AVSystemController_SystemVolumeDidChangeNotification"), new Action<NSNotification>(notification => {

                // Reports only while the app is active, and only for the Audio/Video category.
                if (UIApplication.SharedApplication.ApplicationState != UIApplicationState.Active
                    || "Audio/Video" != notification.UserInfo.ObjectForKey(new NSString("AVSystemController_AudioCategoryNotificationParameter"))?.ToString()
                ) {
                    return;
                }
                // Set before the null check, so even an unreadable notification starts the 2
                // second block on MusicVolume; the echo of the app's own setting puts it back.
                var lastChange = dateTime;
                dateTime = DateTime.Now;
                var value = notification.UserInfo.ObjectForKey(new NSString("AVSystemController_AudioVolumeNotificationParameter"));
                if (value == null) {
                    return;
                }
                try {
                    // Example: a payload of 0.5 becomes 50; values that fail to parse are dropped
                    // by the empty catch.
                    float vol = 100 * float.Parse(value.ToString());
                    vol = (float)Math.Round(vol, 2, MidpointRounding.AwayFromZero);


                    // Skips the echo of the app's own slider change, because beforeVolume holds
                    // the 0 to 1 value it set; rounded as vol is, so 0.3 matches 30.
                    bool isEcho = Math.Round(beforeVolume * 100, 2, MidpointRounding.AwayFromZero) == vol;
                    if (isEcho) {
                        dateTime = lastChange;
                    }
                    if (VolumeChange != null && !isEcho) {
                        VolumeChange((int)vol);
                    }


                }
                catch {
                }


            }));
        }
    }
}
