using System;

namespace Shared
{
    public static class CommonClass
    {
        /// <summary>
        /// The app's exception hook; by default it logs the exception.
        /// </summary>
        public static Action<Exception> ExcptionEvent = e => RENVETOUtils.WriteLine(e.ToString());
    }
}
