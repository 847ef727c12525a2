using System;

namespace Shared
{
    public static class RENVETOUtils
    {
        /// <summary>
        /// Writes one log line to the console.
        /// </summary>
        public static void WriteLine(string text)
        {
            Console.WriteLine(text);
        }
    }
}
