namespace Shared
{
    /// <summary>
    /// The ancestor that lets views under it apply their values to UIKit.
    /// </summary>
    public class RootView : ViewGroup
    {
    }
}
