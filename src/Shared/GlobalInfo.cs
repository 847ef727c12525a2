/*
 * Declares Xamarin.iOS binding interfaces that expose native Objective-C classes to C#. Each
 * [Export] maps a member onto a selector, and [Static] marks class-level members such as the
 * shared instances. The string delegate carries callbacks back from the native provisioning calls.
 */
using UIKit;
using Foundation;
using CoreFoundation;
using ObjCRuntime;
using MJRefreshXamarin;

namespace Shared
{
	delegate void CommunSmartPlugBolck (string arg0);

	#region 实体类,存储一些信息
	[BaseType (typeof (NSObject))]
	interface GlobalInfo
	{
		/// <summary>
		/// 获取共享实例
		/// </summary>
		[Static]
		[Export ("sharedInstance")]
		GlobalInfo SharedInstance { get; }
	}
	#endregion
	#region MY IP 
	/// <summary>
	/// 获取当前手机的IP
	/// </summary>
	[BaseType (typeof (NSObject))]
	interface MyIpAddress
	{
		/// <summary>
		/// 获取当前广播地址
		/// </summary>
		[Static]
		[Export ("getCurrentBroadcastIP")]
		string GetCurrentBroadcastIP ();

		/// <summary>
		/// 获取当前本地IP
		/// </summary>
		[Static]
		[Export ("getCurrentLocalIP")]
		string GetIPAddress ();
	}
	#endregion
	#region Wiimu的方法
	[BaseType (typeof (NSObject))]
	interface WiimuSmartlink
	{
		/// <summary>
		/// The selector's three colon-separated parts bind to the parameters in order: network
		/// name, password, then the callback block.
		/// </summary>
		[Export ("startProvision:passwd:result:")]
		void StartProvision (string ssidStr, string passwdStr, CommunSmartPlugBolck block);

		[Export ("stopProvision:")]
		void StopProvision (CommunSmartPlugBolck block);

		[Static]
		[Export ("sharedInstance")]
		WiimuSmartlink SharedInstance { get; }
	}
	#endregion
}
