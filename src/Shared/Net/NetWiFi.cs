using System.Net;
namespace Shared.Net
{
	public class NetWiFi
	{
		/// <summary>
		/// 获取IP地址
		/// </summary>
		/// <returns></returns>
		public static string GetIPAddress ()
		{
			return Shared.MyIpAddress.GetIPAddress ();
		}
		/// <summary>
		/// Gets my IP address.
		/// </summary>
		/// <value>My IP address.</value>
		public IPAddress  IpAddress {
			get {
				// IPAddress.Parse throws if the native call returns null or a string that is not
				// an address.
				return IPAddress.Parse (GetIPAddress ());
			}
		}
		/// <summary>
		/// 获取广播地址 255
		/// </summary>
		/// <value>广播地址.</value>
		public IPAddress BroadcastIpAddress {
			get {
				
				// Parsed on every read with no caching, so each access calls the native side
				// again.
				return IPAddress.Parse (Shared.MyIpAddress.GetCurrentBroadcastIP ());
			}
		}
	}
}
