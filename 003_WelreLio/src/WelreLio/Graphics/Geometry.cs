using System;
using System.Collections.Generic;
using System.Drawing;

namespace WelreLio.Graphics
{
    public enum ImageScaleStyle
    {
        /// <summary>
        /// The image at its own size in the middle of the bounds.
        /// </summary>
        Center
    }

    public static class ImageUtility
    {
        /// <summary>
        /// Where an image of the given size lies in the bounds. With shrinkToFit an image larger
        /// than the bounds is scaled down, keeping its shape, until it fits.
        /// </summary>
        public static RectangleF GetScaledRectangle(RectangleF bounds, SizeF imageSize, ImageScaleStyle style, bool shrinkToFit)
        {
            var scale = 1f;
            if (shrinkToFit && imageSize.Width > 0 && imageSize.Height > 0)
                scale = Math.Min(1f, Math.Min(bounds.Width / imageSize.Width, bounds.Height / imageSize.Height));
            var width = imageSize.Width * scale;
            var height = imageSize.Height * scale;
            return new RectangleF(bounds.X + (bounds.Width - width) / 2, bounds.Y + (bounds.Height - height) / 2, width, height);
        }
    }

    public static class Geometry
    {
        private const int CurveSegments = 24;

        /// <summary>
        /// A cubic curve (start, two control points, end) as the ends of the straight segments
        /// that follow it from the start.
        /// </summary>
        public static IEnumerable<PointF> GetCurveLineSegments(PointF[] points)
        {
            for (var i = 1; i <= CurveSegments; i++)
            {
                var t = (float)i / CurveSegments;
                var u = 1 - t;
                var a = u * u * u;
                var b = 3 * u * u * t;
                var c = 3 * u * t * t;
                var d = t * t * t;
                yield return new PointF(
                    a * points[0].X + b * points[1].X + c * points[2].X + d * points[3].X,
                    a * points[0].Y + b * points[1].Y + c * points[2].Y + d * points[3].Y);
            }
        }
    }
}
