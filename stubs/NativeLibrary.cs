// Stand-in for the classes bound from the app's native Objective-C library; not its code.
// It is compiled into the app, beside the binding's enums in src/Shared/StructsAndEnums.cs.
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using CoreGraphics;
using UIKit;

namespace Shared
{
    /// <summary>
    /// The phone's address on the network interface named by the setting WIFI_INTERFACE
    /// (default lo).
    /// </summary>
    public class MyIpAddress
    {
        static UnicastIPAddressInformation wifiAddress()
        {
            string name = System.Environment.GetEnvironmentVariable("WIFI_INTERFACE") ?? "lo";
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(item => item.Name == name)
                .SelectMany(item => item.GetIPProperties().UnicastAddresses)
                .FirstOrDefault(item => item.Address.AddressFamily == AddressFamily.InterNetwork);
        }

        public static string GetIPAddress()
        {
            return wifiAddress()?.Address.ToString();
        }

        public static string GetCurrentBroadcastIP()
        {
            UnicastIPAddressInformation information = wifiAddress();
            if (information == null)
            {
                return null;
            }
            byte[] address = information.Address.GetAddressBytes();
            byte[] mask = information.IPv4Mask.GetAddressBytes();
            for (int i = 0; i < address.Length; i++)
            {
                address[i] |= (byte)~mask[i];
            }
            return new IPAddress(address).ToString();
        }
    }

    /// <summary>
    /// A popup tip: shown, it sits in the view it was shown in and keeps what it was given.
    /// </summary>
    public class AMPopTip : UIView
    {
        public static AMPopTip PopTip()
        {
            return new AMPopTip();
        }

        public UIColor PopoverColor { get; set; }
        public string Text { get; private set; }
        public AMPopTipDirection Direction { get; private set; }
        public nfloat MaxWidth { get; private set; }
        public CGRect FromFrame { get; private set; }
        public double Duration { get; private set; }

        public void ShowText(string text, AMPopTipDirection direction, nfloat maxWidth, UIView inView, CGRect fromFrame, double duration)
        {
            Text = text;
            Direction = direction;
            MaxWidth = maxWidth;
            FromFrame = fromFrame;
            Duration = duration;
            inView.AddSubview(this);
        }
    }
}
