// A plain stand-in for the program's scene renderer, which is not rebuilt: this Stage draws the
// background with the brain's wallpaper and a thought with its linked thoughts as named boxes
// joined by lines, through the platform's IPlatformGraphics.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using WelreLio.Graphics.Imaging;

namespace WelreLio.Graphics
{
    /// <summary>
    /// A thought as a stage shows it: a named box.
    /// </summary>
    public class StageThought
    {
        public string Name { get; set; }

        public Color? Color { get; set; }
    }

    /// <summary>
    /// The view of a brain: the background with the brain's wallpaper, the active thought in the
    /// middle, its parents above, its children below and its jumps on the right, each as a named
    /// box joined to the active thought by a line. The drawing goes through the platform's
    /// IPlatformGraphics.
    /// </summary>
    public class Stage
    {
        private const string FontName = "Helvetica";
        private const float FontSize = 14;
        private const float BoxPadding = 8;
        private const int MaxNameLength = 40;

        public IPlatformGraphics PlatformGraphics { get; }

        public virtual bool IsMobile => false;

        /// <summary>
        /// Extra room around text that the platform's fonts need.
        /// </summary>
        public virtual float FontPadding => 0;

        public object PlatformSpecificView
        {
            get => PlatformGraphics.PlatformSpecificView;
            set => PlatformGraphics.PlatformSpecificView = value;
        }

        public float Width { get; private set; }

        public float Height { get; private set; }

        public RectangleF PixelBounds { get; private set; }

        public ImageKey Wallpaper { get; set; }

        public Color BackgroundEdgeColor { get; set; } = Color.FromArgb(0x20, 0x2A, 0x44);

        public Color BackgroundCenterColor { get; set; } = Color.FromArgb(0x3C, 0x50, 0x78);

        public Color ThoughtColor { get; set; } = Color.FromArgb(0xF2, 0xF2, 0xF2);

        public Color LinkColor { get; set; } = Color.FromArgb(0xA8, 0xC8, 0xF0);

        public StageThought ActiveThought { get; set; }

        public List<StageThought> Parents { get; } = new List<StageThought>();

        public List<StageThought> Children { get; } = new List<StageThought>();

        public List<StageThought> Jumps { get; } = new List<StageThought>();

        public Stage(IPlatformGraphics platformGraphics)
        {
            PlatformGraphics = platformGraphics;
        }

        public void Resize(int width, int height)
        {
            Width = width;
            Height = height;
            PixelBounds = new RectangleF(0, 0, width, height);
        }

        public void Draw()
        {
            var graphics = PlatformGraphics;
            // The wallpaper is loaded before the frame, so that the first frame shows it.
            graphics.ImageManager.EnqueueImage(Wallpaper);
            graphics.BeforeDraw();
            try
            {
                graphics.DrawBackground(Wallpaper, BackgroundEdgeColor, BackgroundCenterColor,
                    new RectangleF(0, 0, Width, Height), PixelBounds);
                if (ActiveThought == null)
                    return;
                var center = new PointF(Width / 2, Height / 2);
                var active = BoxAt(ActiveThought, center);
                var boxes = new List<Tuple<StageThought, RectangleF>>();
                boxes.AddRange(Row(Parents, Height * 0.18f));
                boxes.AddRange(Row(Children, Height * 0.82f));
                boxes.AddRange(Column(Jumps, Width * 0.86f));
                foreach (var box in boxes)
                    DrawLink(active, box.Item2);
                foreach (var box in boxes)
                    DrawBox(box.Item1, box.Item2, false);
                DrawBox(ActiveThought, active, true);
            }
            finally
            {
                graphics.AfterDraw();
            }
        }

        private IEnumerable<Tuple<StageThought, RectangleF>> Row(List<StageThought> thoughts, float y)
        {
            var step = Width / (thoughts.Count + 1);
            return thoughts.Select((t, i) => Tuple.Create(t, BoxAt(t, new PointF(step * (i + 1), y))));
        }

        private IEnumerable<Tuple<StageThought, RectangleF>> Column(List<StageThought> thoughts, float x)
        {
            var step = Height / (thoughts.Count + 1);
            return thoughts.Select((t, i) => Tuple.Create(t, BoxAt(t, new PointF(x, step * (i + 1)))));
        }

        private RectangleF BoxAt(StageThought thought, PointF center)
        {
            var size = PlatformGraphics.MeasureText(Label(thought), FontName, FontSize);
            var width = size.Width + 2 * (BoxPadding + FontPadding);
            var height = size.Height + 2 * (BoxPadding + FontPadding);
            return new RectangleF(center.X - width / 2, center.Y - height / 2, width, height);
        }

        private void DrawLink(RectangleF from, RectangleF to)
        {
            var start = new PointF(from.X + from.Width / 2, from.Y + from.Height / 2);
            var end = new PointF(to.X + to.Width / 2, to.Y + to.Height / 2);
            var middleY = (start.Y + end.Y) / 2;
            PlatformGraphics.DrawCubic(LinkColor, 2, new[] { start, new PointF(start.X, middleY), new PointF(end.X, middleY), end }, false, 0);
        }

        private void DrawBox(StageThought thought, RectangleF box, bool isActive)
        {
            var fill = thought.Color ?? ThoughtColor;
            PlatformGraphics.DrawRectangle(fill, isActive ? Color.FromArgb(0xFF, 0xC8, 0x3C) : LinkColor, isActive ? 3 : 1.5f,
                box, 0, 6, StrokeDashStyle.Solid, 0);
            PlatformGraphics.DrawText(Color.Black, Label(thought), FontName, FontSize,
                new PointF(box.X + BoxPadding + FontPadding, box.Y + BoxPadding + FontPadding), 0);
        }

        private static string Label(StageThought thought)
        {
            var name = string.IsNullOrEmpty(thought.Name) ? "?" : thought.Name;
            return name.Length > MaxNameLength ? name.Substring(0, MaxNameLength - 1) + "…" : name;
        }
    }
}
