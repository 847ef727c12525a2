// Stand-in for Apple's CoreGraphics framework on iOS, written from the app's calls; not its code.
using System;

namespace CoreGraphics
{
    public struct CGPoint
    {
        public nfloat X, Y;

        public CGPoint(nfloat x, nfloat y)
        {
            X = x;
            Y = y;
        }
    }

    public struct CGSize
    {
        public nfloat Width, Height;

        public CGSize(nfloat width, nfloat height)
        {
            Width = width;
            Height = height;
        }
    }

    public struct CGRect
    {
        public nfloat X { get; set; }
        public nfloat Y { get; set; }
        public nfloat Width { get; set; }
        public nfloat Height { get; set; }

        public CGRect(nfloat x, nfloat y, nfloat width, nfloat height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public CGSize Size
        {
            get { return new CGSize(Width, Height); }
        }

        public CGPoint Location
        {
            get { return new CGPoint(X, Y); }
        }

        public bool Contains(CGPoint point)
        {
            // Unlike CoreGraphics, a rectangle with negative width or height is not standardized
            // first, so it contains no point.
            return point.X >= X && point.X < X + Width && point.Y >= Y && point.Y < Y + Height;
        }
    }

    /// <summary>
    /// Red, green, blue and alpha, each 0 to 1.
    /// </summary>
    public class CGColor
    {
        public CGColor(nfloat red, nfloat green, nfloat blue, nfloat alpha)
        {
            Components = new[] { red, green, blue, alpha };
        }

        public nfloat[] Components { get; }
    }

    public class CGPath
    {
    }

    /// <summary>
    /// The matrix [A B 0; C D 0; Tx Ty 1].
    /// </summary>
    public struct CGAffineTransform
    {
        public nfloat A, B, C, D, Tx, Ty;

        public CGAffineTransform(nfloat a, nfloat b, nfloat c, nfloat d, nfloat tx, nfloat ty)
        {
            A = a;
            B = b;
            C = c;
            D = d;
            Tx = tx;
            Ty = ty;
        }

        public static CGAffineTransform MakeIdentity()
        {
            return new CGAffineTransform(1, 0, 0, 1, 0, 0);
        }

        public static CGAffineTransform MakeRotation(nfloat angle)
        {
            nfloat cos = (nfloat)Math.Cos(angle), sin = (nfloat)Math.Sin(angle);
            return new CGAffineTransform(cos, sin, -sin, cos, 0, 0);
        }

        /// <summary>
        /// The rotation applied before the given transform.
        /// </summary>
        public static CGAffineTransform Rotate(CGAffineTransform transform, nfloat angle)
        {
            CGAffineTransform r = MakeRotation(angle);
            return new CGAffineTransform(
                r.A * transform.A + r.B * transform.C, r.A * transform.B + r.B * transform.D,
                r.C * transform.A + r.D * transform.C, r.C * transform.B + r.D * transform.D,
                transform.Tx, transform.Ty);
        }
    }
}
