using System.Net;
using SystemConfiguration;

namespace Shared
{
    internal static class MyReachability
    {
        /// <summary>
        /// How the internet is reached now: not at all, over carrier data, or over Wi-Fi.
        /// </summary>
        internal static MyNetworkStatus InternetConnectionStatus()
        {
            using (NetworkReachability reachability = new NetworkReachability(new IPAddress(0)))
            {
                if (!reachability.TryGetFlags(out NetworkReachabilityFlags flags) || (flags & NetworkReachabilityFlags.Reachable) == 0)
                {
                    return MyNetworkStatus.NotReachable;
                }
                if ((flags & NetworkReachabilityFlags.IsWWAN) != 0)
                {
                    return MyNetworkStatus.ReachableViaCarrierDataNetwork;
                }
                return MyNetworkStatus.ReachableViaWiFiNetwork;
            }
        }
    }
}
