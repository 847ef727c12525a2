// Stand-in for the Xamarin.Essentials device information on iOS, written from the app's calls;
// not its code. The model code comes from the setting DEVICE_MODEL (default iPhone10,3); "none"
// means the device reports no model.
using System;

namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        public static string Model
        {
            get
            {
                string model = Environment.GetEnvironmentVariable("DEVICE_MODEL") ?? "iPhone10,3";
                return model == "none" ? null : model;
            }
        }
    }
}
