using System.Collections.Generic;
using System.Drawing;
using WelreLio.Graphics.Imaging;
using WelreLio.Graphics.Primitives.PathBuilder;

namespace WelreLio.Graphics
{
    public enum StrokeDashStyle
    {
        Solid,
        Dashed,
        Dotted
    }

    /// <summary>
    /// What a platform's drawing back end does for a stage. Coordinates are in the stage's
    /// units, with y growing downward; angles are in radians.
    /// </summary>
    public interface IPlatformGraphics
    {
        IImageManager ImageManager { get; }

        /// <summary>
        /// The view or renderer that shows the stage.
        /// </summary>
        object PlatformSpecificView { get; set; }

        void SetNativeDrawingContext(object nativeDrawingContext);

        void BeforeDraw();

        void AfterDraw();

        void ClearToTransparent();

        void DrawBackground(ImageKey wallpaperImageKey, Color gradientEdgeColor, Color gradientCenterColor,
            RectangleF bounds, RectangleF pixelBounds);

        SizeF MeasureText(string text, string fontName, float fontSize);

        void DrawCircle(Color fillColor, Color strokeColor, float strokeWidth, PointF center, float radius);

        void DrawRectangle(Color fillColor, Color strokeColor, float strokeWidth, RectangleF rectangle, float angle,
            float cornerRadius, StrokeDashStyle style, float dashPhase);

        /// <summary>
        /// A cubic curve through four points: start, two control points and end.
        /// </summary>
        void DrawCubic(Color strokeColor, float strokeWidth, PointF[] points, bool isDashed, float dashPhase);

        void DrawPath(Color fillColor, Color strokeColor, float strokeWidth, List<IPathCommand> pathCommands,
            StrokeDashStyle style = StrokeDashStyle.Solid, float dashPhase = 0);

        /// <summary>
        /// Text whose top left is at the location.
        /// </summary>
        void DrawText(Color fillColor, string text, string fontName, float fontSize, PointF location, float angle);

        void PreClip(RectangleF clipRectangle);

        void PostClip();

        void DrawImage(ImageKey key, RectangleF frame, float opacity, bool animatingUseFastResample);

        Color GetImageColor(ImageKey key);
    }

    /// <summary>
    /// Makes the stages of a platform and their offscreen renderers.
    /// </summary>
    public interface IGraphicsManager
    {
        IImageManager ImageManager { get; }

        Stage CreateStage();

        OffscreenStage.IOffscreenStageRenderer CreateOffscreenStageRenderer(IStageController controller, int width, int height);
    }

    /// <summary>
    /// Puts what a stage shows on it, and asks for it to be drawn again when that changes.
    /// </summary>
    public interface IStageController
    {
        Stage Stage { get; }

        /// <summary>
        /// Called when the stage needs drawing again.
        /// </summary>
        System.Action NeedsRedraw_Raw { get; set; }

        bool NeedsAddToStage { get; }

        void AddToStage();
    }
}
