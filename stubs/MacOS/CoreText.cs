// Stand-in for the macOS CoreText API that 001_WelreLioDrawingMac calls: fonts and one-line
// text, laid out and drawn through SkiaSharp. Only the called members are here.
using System;
using CoreGraphics;
using Foundation;
using SkiaSharp;

namespace CoreText
{
    public class CTFontTraits
    {
        /// <summary>
        /// From -1 (thinnest) through 0 (regular) to 1 (heaviest).
        /// </summary>
        public float? Weight { get; internal set; }
    }

    public class CTFont
    {
        internal SKFont Font { get; }

        /// <summary>
        /// The font of that family or name, or the system's default font when there is none.
        /// </summary>
        public CTFont(string name, nfloat size)
        {
            var typeface = SKTypeface.FromFamilyName(name) ?? SKTypeface.Default;
            Font = new SKFont(typeface, (float)size);
        }

        public string PostScriptName => Font.Typeface.FamilyName;

        public CTFontTraits GetTraits() => new CTFontTraits { Weight = (Font.Typeface.FontStyle.Weight - 400) / 500f };
    }

    public class CTStringAttributes
    {
        public bool ForegroundColorFromContext { get; set; }

        public CTFont Font { get; set; }
    }

    public enum CTLineBoundsOptions
    {
        UseOpticalBounds
    }

    /// <summary>
    /// One line of text, its baseline at the origin.
    /// </summary>
    public class CTLine
    {
        private readonly string text;
        private readonly SKFont font;

        public CTLine(NSAttributedString attributedString)
        {
            text = attributedString.Value;
            font = attributedString.Attributes.Font.Font;
        }

        /// <summary>
        /// The line's box in y-up space: from the descent below the baseline to the ascent above.
        /// </summary>
        public CGRect GetBounds(CTLineBoundsOptions options)
        {
            var metrics = font.Metrics;
            var width = font.MeasureText(text);
            return new CGRect(0, metrics.Descent, width, metrics.Descent - metrics.Ascent);
        }

        /// <summary>
        /// Draws the line in the context's fill colour, glyphs upright in the y-up sense.
        /// </summary>
        public void Draw(CGContext context)
        {
            var canvas = context.Canvas;
            canvas.Save();
            canvas.Scale(1, -1);
            using (var paint = new SKPaint { Color = context.FillColor, IsAntialias = true })
                canvas.DrawText(text, 0, 0, SKTextAlign.Left, font, paint);
            canvas.Restore();
        }
    }
}
