// Stand-in for the macOS AppKit and MobileCoreServices members that 001_WelreLioDrawingMac
// calls. There is no desktop here: the application needs no start, and a file's icon is drawn
// as a plain page.
using System;
using System.IO;
using CoreGraphics;
using Foundation;
using SkiaSharp;

namespace AppKit
{
    public class NSApplication : NSObject
    {
        public static NSApplication SharedApplication { get; } = new NSApplication();

        public static void Init()
        {
        }
    }

    public class NSGraphicsContext : NSObject
    {
    }

    public class NSImage : NSObject
    {
        private readonly SKImage image;

        internal NSImage(SKImage image)
        {
            this.image = image;
        }

        /// <summary>
        /// The image of a file; an empty image when the file is no image.
        /// </summary>
        public NSImage(string fileName, bool byReference)
        {
            image = File.Exists(fileName) ? SKImage.FromEncodedData(fileName) : null;
        }

        public CGSize Size => image == null ? new CGSize(0, 0) : new CGSize(image.Width, image.Height);

        public CGImage AsCGImage(ref CGRect proposedDestRect, NSGraphicsContext referenceContext, NSDictionary hints) =>
            image == null ? null : new CGImage(image);
    }

    public class NSWorkspace : NSObject
    {
        public static NSWorkspace SharedWorkspace { get; } = new NSWorkspace();

        public NSImage IconForFile(string fullPath)
        {
            using (var surface = SKSurface.Create(new SKImageInfo(64, 64)))
            using (var paint = new SKPaint { Color = SKColors.White, IsAntialias = true })
            using (var border = new SKPaint { Color = SKColors.Gray, Style = SKPaintStyle.Stroke, StrokeWidth = 2 })
            {
                surface.Canvas.DrawRect(12, 4, 40, 56, paint);
                surface.Canvas.DrawRect(12, 4, 40, 56, border);
                return new NSImage(surface.Snapshot());
            }
        }
    }
}

namespace MobileCoreServices
{
    public static class UTType
    {
        public const string PNG = "public.png";
    }
}
