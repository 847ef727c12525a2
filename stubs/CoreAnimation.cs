// Stand-in for Apple's CoreAnimation framework on iOS, written from the app's calls; not its code.
using System;
using CoreGraphics;
using UIKit;

namespace CoreAnimation
{
    [Flags]
    public enum CACornerMask : ulong
    {
        MinXMinYCorner = 1,
        MaxXMinYCorner = 2,
        MinXMaxYCorner = 4,
        MaxXMaxYCorner = 8,
    }

    public class CALayer
    {
        /// <summary>
        /// The view whose layer this is; null for a free layer such as a mask.
        /// </summary>
        readonly UIView view;

        public CALayer()
        {
        }

        internal CALayer(UIView view)
        {
            this.view = view;
        }

        public CGRect Frame { get; set; }
        public nfloat CornerRadius { get; set; }
        public CACornerMask MaskedCorners { get; set; } = CACornerMask.MinXMinYCorner | CACornerMask.MaxXMinYCorner | CACornerMask.MinXMaxYCorner | CACornerMask.MaxXMaxYCorner;
        public bool MasksToBounds { get; set; }
        public nfloat BorderWidth { get; set; }
        public CGColor BorderColor { get; set; }
        public CALayer Mask { get; set; }
        public CGSize ShadowOffset { get; set; }
        public float ShadowOpacity { get; set; }
        public CGColor ShadowColor { get; set; }

        /// <summary>
        /// Tests a point in the layer's own coordinates against its bounds.
        /// </summary>
        public bool Contains(CGPoint point)
        {
            CGRect frame = view != null ? view.Frame : Frame;
            return new CGRect(0, 0, frame.Width, frame.Height).Contains(point);
        }
    }

    public class CAShapeLayer : CALayer
    {
        public CGPath Path { get; set; }
    }
}
