using CoreLocation;

namespace Shared
{
    /// <summary>
    /// The app's one location manager; each fix goes on to Application.LocationAction.
    /// </summary>
    public class MyCLLocationManager : CLLocationManager
    {
        public static readonly MyCLLocationManager Instance = new MyCLLocationManager();

        MyCLLocationManager()
        {
            LocationsUpdated += (sender, e) =>
            {
                // Locations is never empty and runs oldest to newest, so the last entry is the
                // latest fix.
                CLLocation location = e.Locations[e.Locations.Length - 1];
                Application.LocationAction?.Invoke(location.Coordinate.Latitude, location.Coordinate.Longitude);
            };
        }

        public bool IsLocationServicesEnabled
        {
            get
            {
                // Device-wide switch; says nothing of this app's authorization.
                return LocationServicesEnabled;
            }
        }
    }
}
