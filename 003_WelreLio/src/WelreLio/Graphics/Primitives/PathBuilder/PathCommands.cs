using System.Drawing;

namespace WelreLio.Graphics.Primitives.PathBuilder
{
    /// <summary>
    /// One step of a path that IPlatformGraphics.DrawPath draws.
    /// </summary>
    public interface IPathCommand
    {
    }

    public class MoveToCommand : IPathCommand
    {
        public PointF Point { get; set; }
    }

    public class LineToCommand : IPathCommand
    {
        public PointF Point { get; set; }
    }

    /// <summary>
    /// A cubic curve from the current point through two control points to Point3.
    /// </summary>
    public class CurveToCommand : IPathCommand
    {
        public PointF Point1 { get; set; }

        public PointF Point2 { get; set; }

        public PointF Point3 { get; set; }
    }

    /// <summary>
    /// An arc of a circle, angles in radians.
    /// </summary>
    public class ArcCommand : IPathCommand
    {
        public float CenterX { get; set; }

        public float CenterY { get; set; }

        public float Radius { get; set; }

        public float StartAngle { get; set; }

        public float EndAngle { get; set; }

        public bool Clockwise { get; set; }
    }
}
