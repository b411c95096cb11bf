/*
 * Provides the Core Graphics image operations the base manager calls: decoding streams and files,
 * fetching file-type icons, resizing, flattening onto a background color and computing an average
 * color. Each loader returns a result whose Success stays false when no image is produced;
 * otherwise it fills in FullSize and BitsPerPixel from the decoded image.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using WelreLio.Graphics;
using WelreLio.Graphics.Imaging;
using CoreGraphics;
using Foundation;
using ImageIO;
using AppKit;
using Color = WelreLio.Graphics.Color;

namespace WelreLio.Drawing.Mac {
	public class MacImageManager : ImageManager<CGImage> {
		/// <summary>
		/// Largest side reported in FullSize for file icons; the icon bitmap itself is not resized
		/// here.
		/// </summary>
		const float MaxFileIconSize = 64;

		protected override ImageLoadResult<CGImage> LoadImageFromStream(Stream stream) {
			using(var data = NSData.FromStream(stream)) {
				using(var source = CGImageSource.FromData(data)) {
					// Only the first frame is decoded, and unreadable data yields a null source or
					// image and an unsuccessful result.
					var image = source?.CreateImage(0, null);
					var result = new ImageLoadResult<CGImage>();

					if(image != null) {
						result.Image = image;
						result.FullSize = new SizeF(image.Width, image.Height);
						result.BitsPerPixel = (int) image.BitsPerPixel;
						result.Success = true;
					}

					return result;
				}
			}
		}

		protected override ImageLoadResult<CGImage> LoadImageFile(string filePath) {
			using(var nsImage = new NSImage(filePath, false)) {
				var image = GetCGImage(nsImage);
				var result = new ImageLoadResult<CGImage>();

				if(image != null) {
					result.Image = image;
					result.FullSize = new SizeF(image.Width, image.Height);
					result.BitsPerPixel = (int) image.BitsPerPixel;
					result.Success = true;
				}

				return result;
			}
		}

		protected override ImageLoadResult<CGImage> LoadFileTypeIconForFile(string filePath) {
			//This is considerably more complicated than I wanted since we want to retrieve
			//the icon from the main UI thread.

			CGImage image = null;
			// IconForFile runs on the main thread; InvokeOnMainThread waits for the block to
			// finish, so image is set before it is read.
			NSApplication.SharedApplication.InvokeOnMainThread(() => {
				using(var icon = NSWorkspace.SharedWorkspace.IconForFile(filePath)) image = GetCGImage(icon);
			});

			var result = new ImageLoadResult<CGImage>();

			if(image != null) {
				result.Image = image;

				float maxSize = Math.Max((long) image.Width, (long) image.Height);
				var sizeRatio = 1f;
				// A 512x256 icon gets a ratio of 64/512 = 0.125 and a FullSize of 64x32, while an
				// icon with its largest side at 64 or below keeps its size.
				if(maxSize > MaxFileIconSize) sizeRatio = MaxFileIconSize/maxSize;

				result.FullSize = new SizeF((float) image.Width*sizeRatio, (float) image.Height*sizeRatio);
				result.BitsPerPixel = (int) image.BitsPerPixel;
				result.Success = true;
			}

			return result;
		}

		protected CGImage GetCGImage(NSImage nsImage) {
			var cgRect = new CGRect(0, 0, nsImage.Size.Width, nsImage.Size.Height);
			// Requests the whole image rectangle at the NSImage's size.
			return nsImage.AsCGImage(ref cgRect, null, null);
		}

		protected override CGImage ResizeImage(CGImage image, SizeF newSize) {
			// Uses 4 bytes per pixel of 8-bit RGBA; drawing into the full rectangle stretches the
			// image to newSize without keeping its aspect ratio.
			using(var context = new CGBitmapContext(null, (int) newSize.Width, (int) newSize.Height, 8, (int) (4*newSize.Width), CGColorSpace.CreateDeviceRGB(), CGImageAlphaInfo.PremultipliedLast)) {
				context.DrawImage(new CGRect(0, 0, newSize.Width, newSize.Height), image);
				return context.ToImage();
			}
		}

		protected override CGImage AddBackgroundToImage(CGImage image, Color backgroundColor) {
			using(var bitmap = new CGBitmapContext(null, image.Width, image.Height, 8, (int) (new nint(4)*image.Width), CGColorSpace.CreateDeviceRGB(), CGImageAlphaInfo.PremultipliedLast)) {
				var rect = new CGRect(0, 0, image.Width, image.Height);
				bitmap.SetFillColor(new CGColor(backgroundColor.R / 255.0f, backgroundColor.G / 255.0f, backgroundColor.B / 255.0f, backgroundColor.A / 255.0f));
				// The background is filled first, so any transparent pixels in the image show it
				// once the image is drawn on top.
				bitmap.FillRect(rect);
				bitmap.DrawImage(rect, image);
				return bitmap.ToImage();
			}
		}

		public override Color GetImageColor(ImageKey key) { return GetImageColor(GetImageOrDefault(key)); }

		public override Color GetImageColor(CGImage image) {
			// A missing image reports black.
			if(image == null) return Color.Black;

			// Create small image so we don't spend too much time trying to figure out what the average color is.
			var pixelWidth = 10;
			var pixelHeight = 10;

			using(var bitmap = new CGBitmapContext(null, pixelWidth, pixelHeight, 8, 0, CGColorSpace.CreateGenericRgb(), CGImageAlphaInfo.PremultipliedLast)) {
				var rect = new CGRect(0, 0, pixelWidth, pixelHeight);
				bitmap.DrawImage(rect, image);
				long r = 0, g = 0, b = 0, a = 0;
				var totalPixels = pixelWidth * pixelHeight;
				var bitmapBytes = totalPixels * 4;
				var rgba = new byte[bitmapBytes];
				Marshal.Copy(bitmap.Data, rgba, 0, bitmapBytes);

				for(int i = 0; i < totalPixels; i++) {
					var alpha = rgba[i * 4+3];
					// Channels are premultiplied by alpha, so scaling by 255 and dividing by the
					// summed alpha gives an alpha-weighted mean; one pixel with red 128 and alpha
					// 128 yields 128·255/128 = 255.
					r += rgba[i * 4] * 255;
					g += rgba[i * 4+1] * 255;
					b += rgba[i * 4+2] * 255;
					a += alpha;
				}

				// A fully transparent image sums to an alpha of 0, and clamping it to 1 makes
				// every channel 0 instead of dividing by zero.
				if(a < 1) a = 1; // almost certainly not needed since totalPixels will be positive
				return Color.FromArgb((int) (r / a), (int) (g / a), (int) (b / a));
			}
		}
	}
}
