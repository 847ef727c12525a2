// Stand-in for Xamarin.iOS's ObjCRuntime namespace, written from the app's calls; not its code.
using System;

namespace ObjCRuntime
{
    /// <summary>
    /// Marks a field that holds its object weakly on iOS; managed memory needs nothing here.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class WeakAttribute : Attribute
    {
    }
}
