/*
 * Implements the platform drawing interface on a Core Graphics context. Each draw method sets
 * stroke, fill, dash and transform state on the context given to SetNativeDrawingContext, then
 * issues path, rectangle, image or text calls, wrapping temporary changes in
 * SaveState/RestoreState. Colors, laid-out text lines, their measured sizes and rendered
 * backgrounds are kept in caches keyed by their inputs. BeforeDraw and AfterDraw bracket a frame,
 * so that these caches begin and end a cycle together with an outer save and restore of the
 * context. SetStage and SetNativeDrawingContext must be called before drawing, because
 * ClearToTransparent and DrawImage read the stage and every method writes to the context.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using CoreGraphics;
using CoreText;
using Foundation;
using WelreLio.Graphics;
using WelreLio.Graphics.Imaging;
using WelreLio.Graphics.Primitives.PathBuilder;
using WelreLio.Sys;
using Color = WelreLio.Graphics.Color;

namespace WelreLio.Drawing.Mac {
	public class MacGraphics : IPlatformGraphics {
		/// <summary>
		/// Supplies the pixel bounds for clearing and the height used to flip image destinations in
		/// DrawImage; it stays null until SetStage is called.
		/// </summary>
		Stage stage;
		/// <summary>
		/// Every draw call writes to this context, and SetNativeDrawingContext can replace it, so
		/// any state saved on one context must be restored before the context is swapped.
		/// </summary>
		CGContext drawingContext;
		readonly MacImageManager imageManager;

		/// <summary>
		/// Optional hook the text cache uses to list the face names in a family; when it is null,
		/// the requested name is resolved directly and no weight is chosen.
		/// </summary>
		public static Func<string, string[]> FontNamesForFamilyName { get; set; }

		public IImageManager ImageManager { get { return imageManager; } }
		public object PlatformSpecificView { get; set; }

		/// <summary>
		/// Unpacks an ARGB integer one byte per channel and scales each to 0–1; for example
		/// 0x80FF0000 gives red 1, green 0, blue 0 and alpha 128/255 ≈ 0.50, and the mask keeps the
		/// sign-extended shift of a negative int within 0–255.
		/// </summary>
		readonly SingleCycleCache<Int32, CGColor> colorCache = new SingleCycleCache<int, CGColor>(colorValue => {
			var a = (colorValue >> 24) & 255;
			var r = (colorValue >> 16) & 255;
			var g = (colorValue >> 8) & 255;
			var b = (colorValue >> 0) & 255;
			return new CGColor(r / 255f, g / 255f, b / 255f, a / 255f);
		});

        /// <summary>
        /// Shared by all instances and filled from the text cache factory under a lock on itself, keyed by
        /// the requested family or PostScript name.
        /// </summary>
        static Dictionary<string,string> fontToPostScriptFontName = new Dictionary<string,string>();

		/// <summary>
		/// Builds one CTLine per (text, font name, size) key, first resolving the font name to a
		/// PostScript name through the shared map and only then creating the font at the requested
		/// size.
		/// </summary>
		readonly ConcurrentSingleCycleCache<Tuple<string, string, float>, CTLine> textCache = new ConcurrentSingleCycleCache<Tuple<string, string, float>, CTLine>(t => {
			var null_postscriptFontName = t.Item2; // FontFamily or PostscriptName

            // A null font name falls back to Helvetica, which then takes part in the lookup like
            // any requested name.
            if (null_postscriptFontName == null) null_postscriptFontName = "Helvetica";

            string postScriptFontName;
            // The map is static and this factory belongs to a concurrent cache, so checking for a
            // key and inserting it happen under a single lock.
            lock (fontToPostScriptFontName) {
            if(!fontToPostScriptFontName.ContainsKey(null_postscriptFontName))
            {
                // Roboto.ttf has weight differences in a separate file.  Eg Roboto-Light.ttf
                // The font name is actually Roboto-Regular instead of Roboto even though it's declared
                // to be Roboto.  The postscript name is Roboto and that's important because this gets saved
                // in the map file.
                // For our case we want the Regular version of the font.  So we look for a family
                // name like Roboto and of all the fonts available look for the Regular one.
                // In this case, when it asks for Helvetica, we'll return the font names available and check
                // to see if those also include italics or oblique.  If so we'll skip those.
                // Then from those names we'll create the CTFont for each until we find the one with
                // weight that's closest to 0.
                // That might be Roboto-Regular or Roboto-Medium or whatever.  The PostScript name of that and only
                // that will be used when searching the specified font name (Helvetica).
                if (FontNamesForFamilyName != null)
                {
                    var fontNames = FontNamesForFamilyName(null_postscriptFontName);

                    float weight = 9999f; // start with a really high number
                    // Find the one with a weight closest to zero.
                    foreach(var name in fontNames)
                    {
                        // Exclude italics and obliques
                        if(name.ToLower().Contains("italic") || name.ToLower().Contains("oblique"))
                            continue;

                        // Size 12 is used only to read the traits; the font that is actually drawn
                        // is created later at the requested size.
                        CTFont font = new CTFont(name, 12);
                        var fontTraits = font.GetTraits();
                        var fontWeight = fontTraits.Weight;

                        // Faces that report no weight trait are skipped; if no face qualifies, the
                        // variable keeps the name that was asked for.
                        if (fontWeight != null)
                        {
                            float targetWeight = (float)fontWeight;

                            // Make positive
                            targetWeight = Math.Abs(targetWeight);

                            // is this closer than the current best?
                            if (targetWeight < weight)
                            {
                                weight = targetWeight;
                                // From here on the variable holds the chosen face name, and that
                                // name is both the key written into the map below and the key read
                                // back after the block.
                                null_postscriptFontName = name;
                            }
                        }
                    }
                }

                // Creating a CTFont from the name and reading its PostScriptName stores whatever
                // face Core Text resolves the name to.
                var cachedFont = new CTFont(null_postscriptFontName, 12);
                fontToPostScriptFontName[null_postscriptFontName] = cachedFont.PostScriptName;
			}

			postScriptFontName = fontToPostScriptFontName[null_postscriptFontName];
            }

			// ForegroundColorFromContext makes the line draw in the context's current fill color,
			// which DrawText sets just before drawing.
			return new CTLine(new NSAttributedString(t.Item1,
				new CTStringAttributes { ForegroundColorFromContext = true, Font = new CTFont(postScriptFontName, t.Item3) }));
		});

		/// <summary>
		/// Measures a line with its optical bounds. The key is the CTLine object returned by
		/// textCache, so measuring reuses the line built for that text, font and size.
		/// </summary>
		readonly ConcurrentSingleCycleCache<CTLine, CGSize> textSizeCache = new ConcurrentSingleCycleCache<CTLine, CGSize>(textLine => textLine.GetBounds(CTLineBoundsOptions.UseOpticalBounds).Size);

        // Constants for drawing
        const float MAX_OCTAGON_RADIUS = 5;


        /// <summary>
        /// Renders a bitmap the size of the key's rectangle: a vertical edge→center→edge gradient,
        /// then the wallpaper, if any, drawn over it. Any change in wallpaper, colors or size
        /// produces a different key and a newly rendered bitmap.
        /// </summary>
        readonly SingleCycleCache<Tuple<CGImage, Color, Color, CGRect>, CGImage> backgroundCache = new SingleCycleCache<Tuple<CGImage, Color, Color, CGRect>, CGImage>(t => {
			var wallpaperImage = t.Item1;

			// Only R, G and B are read, so both gradient colors are fully opaque whatever their
			// alpha is.
			var gradEdgeColor = new CGColor(t.Item2.R / 255.0f, t.Item2.G / 255.0f, t.Item2.B / 255.0f, 1.0f);
			var gradCenterColor = new CGColor(t.Item3.R / 255.0f, t.Item3.G / 255.0f, t.Item3.B / 255.0f, 1.0f);
			var boundsMinusTabSpacing = t.Item4.ToRectangleF();

			// Width and height are truncated to whole pixels, and a bytes-per-row of 0 lets Core
			// Graphics pick the row stride.
			using(var cache = new CGBitmapContext(null, (int) boundsMinusTabSpacing.Width, (int) boundsMinusTabSpacing.Height, 8, 0, CGColorSpace.CreateDeviceRGB(), CGImageAlphaInfo.PremultipliedLast)) {
				// Stops at 0, 0.5 and 1 put the edge color at both ends and the center color
				// halfway; for a height of 200, the center color peaks at y 100.
				var grad = new CGGradient(CGColorSpace.CreateDeviceRGB(), new[] { gradEdgeColor, gradCenterColor, gradEdgeColor }, new nfloat[] { 0, 0.5f, 1 });
				// The gradient runs from y 0 to the full height, and the extend options paint
				// beyond both end points.
				cache.DrawLinearGradient(grad, new CGPoint(0, 0), new CGPoint(0, boundsMinusTabSpacing.Height), CGGradientDrawingOptions.DrawsBeforeStartLocation | CGGradientDrawingOptions.DrawsAfterEndLocation);

				if(wallpaperImage != null) {
					var scaledRectangle = ImageUtility.GetScaledRectangle(boundsMinusTabSpacing, new SizeF(wallpaperImage.Width, wallpaperImage.Height), ImageScaleStyle.Center, true);
					var cgRect = scaledRectangle.ToCGRect();
					cache.DrawImage(cgRect, wallpaperImage);
				}

				return cache.ToImage();
			}
		});

        public MacGraphics(MacImageManager imageManager) { this.imageManager = imageManager; }
        public MacGraphics() : this(new MacImageManager()) { }
		public void SetStage(Stage stage) { this.stage = stage; }

		public void ClearToTransparent() {
			// Clears the whole stage pixel area, leaving those pixels transparent in a context
			// that has an alpha channel.
			var fullSize = new CGRect(0, 0, stage.PixelBounds.Width, stage.PixelBounds.Height);
			drawingContext.ClearRect(fullSize);
		}

		/// <summary>
		/// A wallpaper that is not loaded yet is queued, and this frame draws the gradient alone;
		/// once the image exists, the key changes and a new background is rendered.
		/// </summary>
		public void DrawBackground(ImageKey wallpaperImageKey, Color gradientEdgeColor, Color gradientCenterColor, RectangleF bounds, RectangleF pixelBounds) {
			CGImage wallpaperImage = null;
            
			if(!wallpaperImageKey.IsEmpty) {
				if(imageManager.HasImage(wallpaperImageKey)) {
					wallpaperImage = imageManager.GetImageOrDefault(wallpaperImageKey);
				} else {
					imageManager.EnqueueImage(wallpaperImageKey);
				}
			}
		
			// The bitmap is built at pixel size but drawn into bounds; for example, pixelBounds of
			// 800x600 drawn into bounds of 400x300 is scaled down by half.
			var fullSize = new CGRect(0, 0, pixelBounds.Width, pixelBounds.Height);
			var backgroundImage = backgroundCache.Get(new Tuple<CGImage, Color, Color, CGRect>(wallpaperImage, gradientEdgeColor, gradientCenterColor, fullSize));
			// The Y origin works out to -bounds.Y, which after the flip below places the image
			// over bounds.Y to bounds.Y + Height in the caller's coordinates.
			var boundsMinusTabSpacing = new CGRect(bounds.X, bounds.Height - bounds.Y - bounds.Height, bounds.Width, bounds.Height);

			drawingContext.SaveState();

			// Flips y around bounds.Height only for this image so the bitmap appears upright;
			// RestoreState undoes the flip.
			drawingContext.TranslateCTM(0, bounds.Height);
			drawingContext.ScaleCTM(1, -1);

			// Draw by backgroundImage at a given offset
			drawingContext.DrawImage(boundsMinusTabSpacing, backgroundImage);

			drawingContext.RestoreState();
		}

		/// <summary>
		/// The cast throws if the object is not a CGContext; the context then serves every later
		/// call until it is replaced.
		/// </summary>
		public void SetNativeDrawingContext(object nativeDrawingContext) { this.drawingContext = (CGContext) nativeDrawingContext; }

		/// <summary>
		/// Uses the same textCache key as DrawText, so the reported size is the optical bounds of
		/// the same laid-out line that is drawn.
		/// </summary>
		public SizeF MeasureText(string text, string fontName, float fontSize) {
			var textLine = textCache.Get(new Tuple<string, string, float>(text, fontName, fontSize));
			return textSizeCache.Get(textLine).ToSizeF();
		}

		public void DrawCircle(Color fillColor, Color strokeColor, float strokeWidth, PointF center, float radius) {
			var strokeColorCG = colorCache.Get(strokeColor.ToArgb());
			var fillColorCG = colorCache.Get(fillColor.ToArgb());
			drawingContext.SetLineWidth(strokeWidth);
			drawingContext.SetStrokeColor(strokeColorCG);
			drawingContext.SetFillColor(fillColorCG);

			var rect = new CGRect(center.X - radius, center.Y - radius, radius * 2, radius * 2);

            // Circles with a radius of 5 or less are drawn as an octagon path instead of an
            // ellipse.
            if (radius <= MAX_OCTAGON_RADIUS)
            {
                // 2.414 ≈ 1 + √2, which makes side the edge of a regular octagon inside the
                // square; radius 5 gives width 10, side ≈ 4.14 and a corner inset ws ≈ 2.93.
                nfloat side = rect.Width / (nfloat)2.414;
                nfloat ws = (rect.Width - side) / 2;
                nfloat hs = rect.Height / (nfloat)2.414;
                nfloat gs = (rect.Height - hs) / 2;
                // The eight vertices walk around the square starting on its rect.Y edge, and
                // ClosePath joins the last one back to the first.
                drawingContext.MoveTo(rect.X + ws, rect.Y);
                drawingContext.AddLineToPoint(rect.X + ws + side, rect.Y);
                drawingContext.AddLineToPoint(rect.X + rect.Width, rect.Y + gs);
                drawingContext.AddLineToPoint(rect.X + rect.Width, rect.Y + gs + hs);
                drawingContext.AddLineToPoint(rect.X + ws + side, rect.Y + rect.Height);
                drawingContext.AddLineToPoint(rect.X + ws, rect.Y + rect.Height);
                drawingContext.AddLineToPoint(rect.X, rect.Y + gs + hs);
                drawingContext.AddLineToPoint(rect.X, rect.Y + gs);
                drawingContext.ClosePath();
            }
            else
            {
                drawingContext.AddEllipseInRect(rect);
            }

            // A fill with zero alpha is skipped and only the stroke is drawn; any nonzero alpha
            // fills first and then strokes.
            drawingContext.DrawPath(fillColor.A > 0 ? CGPathDrawingMode.FillStroke : CGPathDrawingMode.Stroke);
        }

		/// <summary>
		/// Rotation is about the rectangle's X,Y corner, using the negated angle in radians;
		/// SaveState also scopes the line dash so it does not persist into later draws.
		/// </summary>
		public void DrawRectangle(Color fillColor, Color strokeColor, float strokeWidth, RectangleF rectangle, float angle, float cornerRadius, StrokeDashStyle style, float dashPhase) {
			drawingContext.SaveState();
			drawingContext.TranslateCTM(rectangle.X, rectangle.Y);
			drawingContext.RotateCTM(-angle);
			drawingContext.TranslateCTM(-rectangle.X, -rectangle.Y);

			if(style == StrokeDashStyle.Dashed) {
				// Dashed means 8 units on and 4 off, with the phase passed negated; the count 2
				// matches the length of the pattern array.
				drawingContext.SetLineDash(-dashPhase, new nfloat[] { 8, 4 }, 2);
			} else if(style == StrokeDashStyle.Dotted) {
				drawingContext.SetLineDash(-dashPhase, new nfloat[] { 2, 2 }, 2);
			}

			var strokeColorCG = colorCache.Get(strokeColor.ToArgb());
			var fillColorCG = colorCache.Get(fillColor.ToArgb());

			drawingContext.SetLineWidth(strokeWidth);
			drawingContext.SetFillColor(fillColorCG);
			drawingContext.SetStrokeColor(strokeColorCG);

			// With a zero radius, FillRect and StrokeRect draw directly, and the fill is still
			// skipped when alpha is zero.
			if(cornerRadius == 0) {
				if(fillColor.A > 0) {
					drawingContext.FillRect(rectangle.ToCGRect());
				}

				drawingContext.StrokeRect(rectangle.ToCGRect());
			} else {
				// lower-left corner
				drawingContext.MoveTo(rectangle.Left + cornerRadius, rectangle.Top);
				// upper-left corner w/ rounded corner
				drawingContext.AddLineToPoint(rectangle.Right - cornerRadius, rectangle.Top);
				// Each corner is a quarter-circle arc between the straight edges, with angles in
				// radians measured from +x.
				drawingContext.AddArc(rectangle.Right - cornerRadius, rectangle.Top + cornerRadius, cornerRadius, NMath.PI * 3 / 2, 0, false);
				// upper-right corner with rounded corner
				drawingContext.AddLineToPoint(rectangle.Right, rectangle.Bottom - cornerRadius);
				drawingContext.AddArc(rectangle.Right - cornerRadius, rectangle.Bottom - cornerRadius, cornerRadius, 0, NMath.PI / 2, false);
				// lower-right corner
				drawingContext.AddLineToPoint(rectangle.Left + cornerRadius, rectangle.Bottom);
				// lower-left corner w/ rounded corner
				drawingContext.AddArc(rectangle.Left + cornerRadius, rectangle.Bottom - cornerRadius, cornerRadius, NMath.PI / 2, NMath.PI, false);
				// back up to starting point
				drawingContext.AddLineToPoint(rectangle.Left, rectangle.Top + cornerRadius);
				// This last arc ends at (Left + cornerRadius, Top), the start point, so the
				// outline closes without ClosePath.
				drawingContext.AddArc(rectangle.Left + cornerRadius, rectangle.Top + cornerRadius, cornerRadius, NMath.PI, NMath.PI * 3 / 2, false);
				// draw the actual path
				drawingContext.DrawPath(fillColor.A > 0 ? CGPathDrawingMode.FillStroke : CGPathDrawingMode.Stroke);
			}

			drawingContext.RestoreState();
		}

		/// <summary>
		/// points needs at least four entries: the start point, two control points and the end
		/// point of one cubic Bézier.
		/// </summary>
		public void DrawCubic(Color strokeColor, float strokeWidth, PointF[] points, bool isDashed, float dashPhase) {
			var strokeColorCG = colorCache.Get(strokeColor.ToArgb());
			
			drawingContext.SaveState();

			drawingContext.SetLineWidth(strokeWidth);
			drawingContext.SetStrokeColor(strokeColorCG);
			
			if(isDashed) {
				// Round-capped dashes of length 1 show as dots. The gap is 5·w^0.75, truncated,
				// with widths below 1 counted as 1: width 1 gives a gap of 5 and width 16 gives
				// 40. The phase is doubled and negated.
				drawingContext.SetLineDash(-dashPhase * 2, new nfloat[] { 1, (int) (5 * Math.Pow(Math.Max(1, strokeWidth), 0.75)) }, 2);
				drawingContext.SetLineCap(CGLineCap.Round);
				// The dashed style strokes a polyline through the segments from the geometry
				// helper rather than a true curve.
				drawingContext.MoveTo(points[0].X, points[0].Y);
				foreach(var line in Geometry.GetCurveLineSegments(points)) {
					drawingContext.AddLineToPoint(line.X, line.Y);
				}
			} else {
				// The solid style uses points 1 and 2 as control points and point 3 as the end.
				drawingContext.MoveTo(points[0].X, points[0].Y);
				drawingContext.AddCurveToPoint(points[1].X, points[1].Y, points[2].X, points[2].Y, points[3].X, points[3].Y);
			}

			drawingContext.StrokePath();
			drawingContext.RestoreState();
		}

		public void DrawPath(Color fillColor, Color strokeColor, float strokeWidth, List<IPathCommand> pathCommands, StrokeDashStyle style = StrokeDashStyle.Solid, float dashPhase = 0) {
			var strokeColorCG = colorCache.Get(strokeColor.ToArgb());
			var fillColorCG = colorCache.Get(fillColor.ToArgb());

			drawingContext.SaveState();

			drawingContext.SetLineWidth(strokeWidth);
			drawingContext.SetFillColor(fillColorCG);
			drawingContext.SetStrokeColor(strokeColorCG);
            // Strokes wider than 4 get round joins; thinner strokes get bevel joins.
            if (strokeWidth > 4)
                drawingContext.SetLineJoin(CGLineJoin.Round);
            else
                drawingContext.SetLineJoin(CGLineJoin.Bevel);
			
			if(style == StrokeDashStyle.Dashed) {
				drawingContext.SetLineDash(-dashPhase, new nfloat[] { 8, 4 }, 2);
			} else if(style == StrokeDashStyle.Dotted) {
				drawingContext.SetLineDash(-dashPhase, new nfloat[] { 2, 2 }, 2);
			}

			// Commands are appended in list order onto the current path; commands of any other
			// type add nothing.
			foreach(var pathCommand in pathCommands) {
				if(pathCommand is MoveToCommand) {
					var command = pathCommand as MoveToCommand;
					drawingContext.MoveTo(command.Point.X, command.Point.Y);
				} else if(pathCommand is LineToCommand) {
					var command = pathCommand as LineToCommand;
					drawingContext.AddLineToPoint(command.Point.X, command.Point.Y);
				} else if(pathCommand is CurveToCommand) {
					var command = pathCommand as CurveToCommand;
					drawingContext.AddCurveToPoint(command.Point1.X, command.Point1.Y, command.Point2.X, command.Point2.Y, command.Point3.X, command.Point3.Y);
				} else if(pathCommand is ArcCommand) {
					var command = pathCommand as ArcCommand;
					// Clockwise is passed straight through as Core Graphics' clockwise flag, so
					// its visual sense follows the current CTM.
					drawingContext.AddArc(command.CenterX, command.CenterY, command.Radius, command.StartAngle, command.EndAngle, command.Clockwise);
				}
			}

			// Filling is skipped when the fill alpha is zero, the same rule DrawCircle and
			// DrawRectangle follow.
			drawingContext.DrawPath(fillColor.A > 0 ? CGPathDrawingMode.FillStroke : CGPathDrawingMode.Stroke);
			drawingContext.RestoreState();
		}

		public void DrawText(Color fillColor, string text, string fontName, float fontSize, PointF location, float angle) {
			drawingContext.SaveState();

			var color = colorCache.Get(fillColor.ToArgb());
			drawingContext.SetFillColor(color);

			// Resets the text matrix, which Core Text also applies, so leftover text state does
			// not shift or scale the line.
			drawingContext.TextMatrix = CGAffineTransform.MakeIdentity();
			drawingContext.TranslateCTM(location.X, location.Y);
			// Flipping y again makes glyphs upright inside the flipped context, and the rotation
			// is then applied in that flipped space.
			drawingContext.ScaleCTM(1, -1);
			drawingContext.RotateCTM(angle);
            // Moves the baseline 0.9 × fontSize below location along the rotated axis; for
            // example, size 20 moves it 18 units.
            drawingContext.TranslateCTM(0, -(fontSize * .9f)); // Tweak to bring better in line with DirectWrite measured images

            var textLine = textCache.Get(new Tuple<string, string, float>(text, fontName, fontSize));
			textLine.Draw(drawingContext);

			drawingContext.RestoreState();
		}

		/// <summary>
		/// Must be paired with AfterDraw, which restores this outer SaveState and ends the cycle
		/// each cache begins here.
		/// </summary>
		public void BeforeDraw() {
			drawingContext.SaveState();
			colorCache.BeginCycle();
			textCache.BeginCycle();
			textSizeCache.BeginCycle();
			backgroundCache.BeginCycle();
		}

		public void AfterDraw() {
			drawingContext.RestoreState();
			colorCache.EndCycle();
			textCache.EndCycle();
			textSizeCache.EndCycle();
			backgroundCache.EndCycle();
		}

		/// <summary>
		/// The clip lasts until PostClip restores state, so clip calls must pair and nest within
		/// other saved states.
		/// </summary>
		public void PreClip(RectangleF clipRectangle) {
			drawingContext.SaveState();
			drawingContext.ClipToRect(new CGRect(clipRectangle.Left, clipRectangle.Top, clipRectangle.Width, clipRectangle.Height));
		}

		public void PostClip() {
			drawingContext.RestoreState();
		}

		public void DrawImage(ImageKey key, RectangleF frame, float opacity, bool animatingUseFastResample) {
			CGImage image = imageManager.GetImageOrDefault(key);

			// A key with no image draws nothing, and unlike DrawBackground, nothing is queued for
			// loading.
			if(image == null) return;

			// The drawing target is flipped but we want to draw image normally.
			// We don't want to change the drawing context coordinate system.
			// We only flip for drawing this image then restore.
			// We only need to flip y and y is the difference between flipped and normal.
			var destination = new CGRect(frame.X, stage.Height - frame.Y - frame.Height, frame.Width, frame.Height);

			drawingContext.SaveState();
			// Opacity is applied as the context alpha and ends with RestoreState.
			drawingContext.SetAlpha(opacity);
			drawingContext.TranslateCTM(0, stage.Height);
			drawingContext.ScaleCTM(1, -1);

			// Turns off interpolation while animating, trading quality for speed; RestoreState
			// brings back the previous quality.
			if(animatingUseFastResample) drawingContext.InterpolationQuality = CGInterpolationQuality.None;

			drawingContext.DrawImage(destination, image);
			drawingContext.RestoreState();
		}

		public Color GetImageColor(ImageKey key) { return imageManager.GetImageColor(key); }
	}
}
