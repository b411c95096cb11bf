// Stand-in for the macOS ImageIO API that 001_WelreLioDrawingMac calls: image decoding and PNG
// files through SkiaSharp. Only the called members are here.
using System;
using System.IO;
using CoreGraphics;
using Foundation;
using SkiaSharp;

namespace ImageIO
{
    public class CGImageSource : IDisposable
    {
        private readonly byte[] data;

        private CGImageSource(byte[] data)
        {
            this.data = data;
        }

        public static CGImageSource FromData(NSData data) => new CGImageSource(data.Bytes);

        /// <summary>
        /// The decoded image, or null when the data is no image this stand-in can decode.
        /// </summary>
        public CGImage CreateImage(int index, NSDictionary options)
        {
            var image = SKImage.FromEncodedData(data);
            return image == null ? null : new CGImage(image);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Writes images to a file; this stand-in writes PNG, the one type its callers name.
    /// </summary>
    public class CGImageDestination : IDisposable
    {
        private readonly NSUrl url;
        private CGImage image;

        private CGImageDestination(NSUrl url)
        {
            this.url = url;
        }

        public static CGImageDestination Create(NSUrl url, string typeIdentifier, int imageCount) => new CGImageDestination(url);

        public void AddImage(CGImage image) => this.image = image;

        public bool Close()
        {
            using (var data = image.Image.Encode(SKEncodedImageFormat.Png, 100))
            using (var file = File.Create(url.Path))
                data.SaveTo(file);
            return true;
        }

        public void Dispose()
        {
        }
    }
}
