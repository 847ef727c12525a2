// Stand-in for Apple's SystemConfiguration framework on iOS, written from the app's calls; not
// its code. The network state comes from the setting NETWORK: wifi (default), cellular or none.
using System;
using System.Net;

namespace SystemConfiguration
{
    [Flags]
    public enum NetworkReachabilityFlags : uint
    {
        Reachable = 1 << 1,
        IsWWAN = 1 << 18,
    }

    public class NetworkReachability : IDisposable
    {
        public NetworkReachability(IPAddress ip)
        {
        }

        public bool TryGetFlags(out NetworkReachabilityFlags flags)
        {
            switch (Environment.GetEnvironmentVariable("NETWORK") ?? "wifi")
            {
                case "wifi":
                    flags = NetworkReachabilityFlags.Reachable;
                    break;
                case "cellular":
                    flags = NetworkReachabilityFlags.Reachable | NetworkReachabilityFlags.IsWWAN;
                    break;
                default:
                    flags = 0;
                    break;
            }
            return true;
        }

        public void Dispose()
        {
        }
    }
}
