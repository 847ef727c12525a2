/*
 * Hands the app's start to UIKit, which runs it from here on.
 */
using UIKit;

namespace com.renveto.on
{
    public class MainClass
    {
        /// <summary>
        /// The app's start.
        /// </summary>
        static void Main(string[] args)
        {
            // Null keeps UIApplication itself as the app class; AppDelegate receives the app's
            // events.
            UIApplication.Main(args, null, typeof(AppDelegate));
        }
    }
}
