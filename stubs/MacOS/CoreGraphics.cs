// Stand-in for the macOS CoreGraphics API that 001_WelreLioDrawingMac calls, drawing for real
// through SkiaSharp. Only the called members are here. A bitmap context keeps CoreGraphics'
// y-up origin at the bottom left, so the flips that the Mac code makes come out as on macOS.
using System;
using System.Collections.Generic;
using System.Drawing;
using SkiaSharp;

namespace CoreGraphics
{
    public static class NMath
    {
        public static readonly nfloat PI = (nfloat)Math.PI;
    }

    public struct CGPoint
    {
        public nfloat X;
        public nfloat Y;

        public CGPoint(nfloat x, nfloat y)
        {
            X = x;
            Y = y;
        }
    }

    public struct CGSize
    {
        public nfloat Width;
        public nfloat Height;

        public CGSize(nfloat width, nfloat height)
        {
            Width = width;
            Height = height;
        }

        public SizeF ToSizeF() => new SizeF((float)Width, (float)Height);
    }

    public struct CGRect : IEquatable<CGRect>
    {
        public nfloat X;
        public nfloat Y;
        public nfloat Width;
        public nfloat Height;

        public CGRect(nfloat x, nfloat y, nfloat width, nfloat height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public CGSize Size => new CGSize(Width, Height);

        public RectangleF ToRectangleF() => new RectangleF((float)X, (float)Y, (float)Width, (float)Height);

        internal SKRect ToSKRect() => SKRect.Create((float)X, (float)Y, (float)Width, (float)Height);

        public bool Equals(CGRect other) => X == other.X && Y == other.Y && Width == other.Width && Height == other.Height;

        public override bool Equals(object obj) => obj is CGRect other && Equals(other);

        public override int GetHashCode() => HashCode.Combine(X, Y, Width, Height);
    }

    public static class RectangleFExtensions
    {
        public static CGRect ToCGRect(this RectangleF rectangle) => new CGRect(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
    }

    public struct CGAffineTransform
    {
        /// <summary>
        /// This stub's transform holds no values at all. In CoreGraphics, MakeIdentity gives the
        /// identity matrix with 1 on its diagonal. TextMatrix below only stores the value and
        /// nothing here reads it, so text drawing is never affected by it.
        /// </summary>
        public static CGAffineTransform MakeIdentity() => new CGAffineTransform();
    }

    public class CGColor
    {
        internal SKColor Color { get; }

        public CGColor(nfloat red, nfloat green, nfloat blue, nfloat alpha)
        {
            Color = new SKColor(ToByte(red), ToByte(green), ToByte(blue), ToByte(alpha));
        }

        private static byte ToByte(nfloat value) => (byte)Math.Round(Math.Clamp((double)value, 0, 1) * 255);
    }

    public class CGColorSpace : IDisposable
    {
        public static CGColorSpace CreateDeviceRGB() => new CGColorSpace();

        public static CGColorSpace CreateGenericRgb() => new CGColorSpace();

        public void Dispose()
        {
        }
    }

    public class CGGradient
    {
        internal SKColor[] Colors { get; }
        internal float[] Locations { get; }

        public CGGradient(CGColorSpace colorSpace, CGColor[] colors, nfloat[] locations)
        {
            Colors = Array.ConvertAll(colors, c => c.Color);
            Locations = Array.ConvertAll(locations, l => (float)l);
        }
    }

    public enum CGImageAlphaInfo
    {
        PremultipliedLast,
        PremultipliedFirst
    }

    public enum CGPathDrawingMode
    {
        Stroke,
        FillStroke
    }

    public enum CGLineCap
    {
        Butt,
        Round
    }

    public enum CGLineJoin
    {
        Miter,
        Round,
        Bevel
    }

    public enum CGInterpolationQuality
    {
        None
    }

    [Flags]
    public enum CGGradientDrawingOptions
    {
        DrawsBeforeStartLocation = 1,
        DrawsAfterEndLocation = 2
    }

    public class CGImage
    {
        internal SKImage Image { get; }

        internal CGImage(SKImage image)
        {
            Image = image;
        }

        public nint Width => Image.Width;

        public nint Height => Image.Height;

        public nint BitsPerPixel => Image.Info.BitsPerPixel;
    }

    /// <summary>
    /// A drawing context over a Skia canvas, with CoreGraphics' graphics state and current path.
    /// </summary>
    public class CGContext : IDisposable
    {
        private struct State
        {
            public SKColor Fill;
            public SKColor Stroke;
            public float LineWidth;
            public float[] Dash;
            public float DashPhase;
            public SKStrokeCap Cap;
            public SKStrokeJoin Join;
            public float Alpha;
            public bool Nearest;
        }

        private readonly Stack<State> states = new Stack<State>();
        private State state = new State { Fill = SKColors.Black, Stroke = SKColors.Black, LineWidth = 1, Alpha = 1, Join = SKStrokeJoin.Miter };
        private SKPath path = new SKPath();

        internal SKCanvas Canvas { get; }

        internal SKColor FillColor => WithAlpha(state.Fill);

        internal CGContext(SKCanvas canvas)
        {
            Canvas = canvas;
        }

        public CGAffineTransform TextMatrix { get; set; }

        public CGInterpolationQuality InterpolationQuality
        {
            set => state.Nearest = value == CGInterpolationQuality.None;
        }

        public void SaveState()
        {
            states.Push(state);
            Canvas.Save();
        }

        public void RestoreState()
        {
            state = states.Pop();
            Canvas.Restore();
        }

        public void TranslateCTM(nfloat tx, nfloat ty) => Canvas.Translate((float)tx, (float)ty);

        public void ScaleCTM(nfloat sx, nfloat sy) => Canvas.Scale((float)sx, (float)sy);

        public void RotateCTM(nfloat angle) => Canvas.RotateRadians((float)angle);

        public void SetLineWidth(nfloat width) => state.LineWidth = (float)width;

        public void SetLineDash(nfloat phase, nfloat[] lengths, int count)
        {
            state.Dash = Array.ConvertAll(lengths[..count], l => (float)l);
            state.DashPhase = (float)phase;
        }

        public void SetLineCap(CGLineCap cap) => state.Cap = cap == CGLineCap.Round ? SKStrokeCap.Round : SKStrokeCap.Butt;

        public void SetLineJoin(CGLineJoin join) =>
            state.Join = join == CGLineJoin.Round ? SKStrokeJoin.Round : join == CGLineJoin.Bevel ? SKStrokeJoin.Bevel : SKStrokeJoin.Miter;

        public void SetFillColor(CGColor color) => state.Fill = color.Color;

        public void SetStrokeColor(CGColor color) => state.Stroke = color.Color;

        public void SetAlpha(nfloat alpha) => state.Alpha = (float)alpha;

        public void MoveTo(nfloat x, nfloat y) => path.MoveTo((float)x, (float)y);

        public void AddLineToPoint(nfloat x, nfloat y) => path.LineTo((float)x, (float)y);

        public void AddCurveToPoint(nfloat cp1x, nfloat cp1y, nfloat cp2x, nfloat cp2y, nfloat x, nfloat y) =>
            path.CubicTo((float)cp1x, (float)cp1y, (float)cp2x, (float)cp2y, (float)x, (float)y);

        /// <summary>
        /// An arc from startAngle to endAngle (radians, growing from +x toward +y of the current
        /// space), the short or long way as clockwise says, joined to the current point by a line.
        /// </summary>
        public void AddArc(nfloat x, nfloat y, nfloat radius, nfloat startAngle, nfloat endAngle, bool clockwise)
        {
            var start = (double)startAngle * 180 / Math.PI;
            var end = (double)endAngle * 180 / Math.PI;
            var sweep = clockwise ? -Modulo(start - end) : Modulo(end - start);
            var r = (float)radius;
            var oval = new SKRect((float)x - r, (float)y - r, (float)x + r, (float)y + r);
            path.ArcTo(oval, (float)start, (float)sweep, path.IsEmpty);
        }

        private static double Modulo(double degrees) => ((degrees % 360) + 360) % 360;

        public void AddEllipseInRect(CGRect rect) => path.AddOval(rect.ToSKRect());

        public void ClosePath() => path.Close();

        public void DrawPath(CGPathDrawingMode mode)
        {
            if (mode == CGPathDrawingMode.FillStroke)
                Canvas.DrawPath(path, FillPaint());
            Canvas.DrawPath(path, StrokePaint());
            path = new SKPath();
        }

        public void StrokePath() => DrawPath(CGPathDrawingMode.Stroke);

        public void FillRect(CGRect rect) => Canvas.DrawRect(rect.ToSKRect(), FillPaint());

        public void StrokeRect(CGRect rect) => Canvas.DrawRect(rect.ToSKRect(), StrokePaint());

        public void ClearRect(CGRect rect)
        {
            Canvas.Save();
            Canvas.ClipRect(rect.ToSKRect());
            Canvas.Clear(SKColors.Transparent);
            Canvas.Restore();
        }

        public void ClipToRect(CGRect rect) => Canvas.ClipRect(rect.ToSKRect());

        /// <summary>
        /// Draws the image upright in CoreGraphics' y-up sense: its top row at the rectangle's
        /// larger y.
        /// </summary>
        public void DrawImage(CGRect rect, CGImage image)
        {
            var r = rect.ToSKRect();
            Canvas.Save();
            Canvas.Translate(0, r.Top + r.Bottom);
            Canvas.Scale(1, -1);
            using (var paint = new SKPaint { Color = SKColors.White.WithAlpha((byte)(state.Alpha * 255)) })
            {
                var sampling = state.Nearest ? new SKSamplingOptions(SKFilterMode.Nearest) : new SKSamplingOptions(SKFilterMode.Linear, SKMipmapMode.Linear);
                Canvas.DrawImage(image.Image, r, sampling, paint);
            }
            Canvas.Restore();
        }

        /// <summary>
        /// The options and the context's alpha are ignored in this stub. Clamp tiling always
        /// extends the end colours over the whole clip, and the gradient is drawn at full opacity.
        /// CoreGraphics leaves the areas before the start point and after the end point unpainted
        /// unless DrawsBeforeStartLocation or DrawsAfterEndLocation is set, and it applies the
        /// context's alpha.
        /// </summary>
        public void DrawLinearGradient(CGGradient gradient, CGPoint startPoint, CGPoint endPoint, CGGradientDrawingOptions options)
        {
            using (var shader = SKShader.CreateLinearGradient(new SKPoint((float)startPoint.X, (float)startPoint.Y),
                       new SKPoint((float)endPoint.X, (float)endPoint.Y), gradient.Colors, gradient.Locations, SKShaderTileMode.Clamp))
            using (var paint = new SKPaint { Shader = shader })
            {
                Canvas.DrawPaint(paint);
            }
        }

        private SKColor WithAlpha(SKColor color) => color.WithAlpha((byte)(color.Alpha * state.Alpha));

        private SKPaint FillPaint() => new SKPaint { Style = SKPaintStyle.Fill, Color = WithAlpha(state.Fill), IsAntialias = true };

        private SKPaint StrokePaint()
        {
            var paint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = WithAlpha(state.Stroke),
                StrokeWidth = state.LineWidth,
                StrokeCap = state.Cap,
                StrokeJoin = state.Join,
                IsAntialias = true
            };
            if (state.Dash != null)
                paint.PathEffect = SKPathEffect.CreateDash(state.Dash, state.DashPhase);
            return paint;
        }

        public virtual void Dispose()
        {
            path.Dispose();
        }
    }

    /// <summary>
    /// A context that draws into a bitmap of 8-bit RGBA pixels (premultiplied), origin at the
    /// bottom left.
    /// </summary>
    public class CGBitmapContext : CGContext
    {
        private readonly SKBitmap bitmap;

        /// <summary>
        /// The data buffer, bits per component, bytes per row, colour space and bitmapInfo are all
        /// ignored in this stub. It always draws into its own premultiplied RGBA bitmap, and those
        /// pixels can be read only through Data or ToImage. CoreGraphics draws straight into the
        /// given data array in the layout described by those arguments.
        /// </summary>
        public CGBitmapContext(byte[] data, nint width, nint height, nint bitsPerComponent, nint bytesPerRow,
            CGColorSpace colorSpace, CGImageAlphaInfo bitmapInfo)
            : this(new SKBitmap(new SKImageInfo((int)width, (int)height, SKColorType.Rgba8888, SKAlphaType.Premul)))
        {
        }

        private CGBitmapContext(SKBitmap bitmap) : base(new SKCanvas(bitmap))
        {
            this.bitmap = bitmap;
            Canvas.Clear(SKColors.Transparent);
            Canvas.Translate(0, bitmap.Height);
            Canvas.Scale(1, -1);
        }

        public IntPtr Data
        {
            get
            {
                Canvas.Flush();
                return bitmap.GetPixels();
            }
        }

        public CGImage ToImage()
        {
            Canvas.Flush();
            return new CGImage(SKImage.FromBitmap(bitmap.Copy()));
        }

        public override void Dispose()
        {
            base.Dispose();
            Canvas.Dispose();
            bitmap.Dispose();
        }
    }
}
