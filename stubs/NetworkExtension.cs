// Stand-in for Apple's NetworkExtension framework on iOS, written from the app's calls; not its
// code. Joining a network only records which one is joined.
using System;
using Foundation;

namespace NetworkExtension
{
    public class NEHotspotConfiguration : NSObject
    {
        /// <summary>
        /// An open network.
        /// </summary>
        public NEHotspotConfiguration(string ssid)
        {
            Ssid = ssid;
        }

        /// <summary>
        /// A WEP or WPA network; the passphrase is required.
        /// </summary>
        public NEHotspotConfiguration(string ssid, string passphrase, bool isWep) : this(ssid)
        {
            ArgumentNullException.ThrowIfNull(passphrase);
        }

        public string Ssid { get; }
    }

    public class NEHotspotConfigurationManager : NSObject
    {
        public static NEHotspotConfigurationManager SharedManager { get; } = new NEHotspotConfigurationManager();

        string joinedSsid;

        /// <summary>
        /// Joins the network and completes with no error; an empty SSID and the network already
        /// joined complete with an error.
        /// </summary>
        public void ApplyConfiguration(NEHotspotConfiguration configuration, Action<NSError> completionHandler)
        {
            NSError error = null;
            if (string.IsNullOrEmpty(configuration.Ssid))
            {
                error = hotspotError(1, "invalid SSID.");
            }
            else if (configuration.Ssid == joinedSsid)
            {
                error = hotspotError(13, "already associated.");
            }
            else
            {
                joinedSsid = configuration.Ssid;
            }
            completionHandler?.Invoke(error);
        }

        static NSError hotspotError(nint code, string description)
        {
            NSDictionary userInfo = NSDictionary.FromObjectsAndKeys(new NSObject[] { new NSString(description) }, new NSObject[] { new NSString("NSLocalizedDescription") });
            return new NSError(new NSString("NEHotspotConfigurationErrorDomain"), code, userInfo);
        }
    }
}
