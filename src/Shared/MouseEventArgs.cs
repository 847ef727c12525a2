/*
 * Carries a touch point's X and Y to a view's touch handlers.
 */
using System;

namespace Shared
{
    public class MouseEventArgs : EventArgs
    {
        public float X;
        public float Y;
    }
}
