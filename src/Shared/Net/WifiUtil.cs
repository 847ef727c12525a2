/*
 * Joins a Wi-Fi network through NEHotspotConfigurationManager and reports the outcome to a bool
 * callback. Calls go through one instance created with the class.
 */
using System;
using NetworkExtension;
namespace Shared.Net
{
	public class WifiUtil
	{
		static WifiUtil ourInstance = new WifiUtil ();
			
		public void ConnectToWifi (Action<bool> action, string wifiName, string wifiPwd = null)
		{
				// Without a password the network is an open one.
				var hotspotConfiguration = wifiPwd == null ? new NEHotspotConfiguration (wifiName) : new NEHotspotConfiguration (wifiName, wifiPwd, false);
				NEHotspotConfigurationManager.SharedManager.ApplyConfiguration (hotspotConfiguration, (error) => {
				if (action != null) {
					// An error whose text contains "already associated" is reported as true, the
					// same as no error; any other error gives false.
					if (error == null || error.ToString ().Contains ("already associated"))
						action (true);
					else
						action (false);
				}
			});
		}

		/// <summary>
		/// 获取类的唯一实例
		/// </summary>
		public static WifiUtil Instance {
			get { return ourInstance; }
		}
	}
}
