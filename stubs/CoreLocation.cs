// Stand-in for Apple's CoreLocation framework on iOS, written from the app's calls; not its code.
// Location services are on when the setting LOCATION ("lat,lon") is set, and that is the fix.
using System;
using System.Globalization;
using Foundation;

namespace CoreLocation
{
    public enum CLAuthorizationStatus
    {
        NotDetermined = 0,
        AuthorizedAlways = 3,
        AuthorizedWhenInUse = 4,
    }

    public struct CLLocationCoordinate2D
    {
        public double Latitude, Longitude;

        public CLLocationCoordinate2D(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }
    }

    public class CLLocation : NSObject
    {
        public CLLocation(double latitude, double longitude)
        {
            Coordinate = new CLLocationCoordinate2D(latitude, longitude);
        }

        public CLLocationCoordinate2D Coordinate { get; }
    }

    public class CLLocationsUpdatedEventArgs : EventArgs
    {
        public CLLocationsUpdatedEventArgs(CLLocation[] locations)
        {
            Locations = locations;
        }

        public CLLocation[] Locations { get; }
    }

    public class CLLocationManager : NSObject
    {
        bool updating;

        public static bool LocationServicesEnabled
        {
            get { return Environment.GetEnvironmentVariable("LOCATION") != null; }
        }

        public CLAuthorizationStatus AuthorizationStatus { get; private set; }

        public event EventHandler<CLLocationsUpdatedEventArgs> LocationsUpdated;

        public void RequestAlwaysAuthorization()
        {
            // Granted at once, unlike iOS, where the user is asked and may refuse.
            AuthorizationStatus = CLAuthorizationStatus.AuthorizedAlways;
        }

        public void RequestWhenInUseAuthorization()
        {
            AuthorizationStatus = CLAuthorizationStatus.AuthorizedWhenInUse;
        }

        /// <summary>
        /// Reports the fix on the main run loop, unless updates have stopped by then.
        /// </summary>
        public void StartUpdatingLocation()
        {
            updating = true;
            string setting = Environment.GetEnvironmentVariable("LOCATION");
            if (setting == null)
            {
                return;
            }
            string[] parts = setting.Split(',');
            CLLocation location = new CLLocation(double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture));
            // Reported once, unlike iOS, which keeps sending fixes until updates stop.
            InvokeOnMainThread(() =>
            {
                if (updating)
                {
                    LocationsUpdated?.Invoke(this, new CLLocationsUpdatedEventArgs(new[] { location }));
                }
            });
        }

        public void StopUpdatingLocation()
        {
            updating = false;
        }
    }
}
