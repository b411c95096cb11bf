using System;
using System.IO;
using WelreLio.Graphics;
using WelreLio.OffscreenStage;
using CoreGraphics;
using Foundation;
using AppKit;
using ImageIO;
using MobileCoreServices;

namespace WelreLio.Drawing.Mac {
	public class MacOffscreenStageRenderer : IOffscreenStageRenderer {
		readonly Stage stage;
		IStageController controller;

		public int Width { get; set; }
		public int Height { get; set; }
		
		/// <summary>
		/// Must run before any offscreen rendering in a process that has no running NSApplication.
		/// </summary>
		public static void InitializeNSApplication() {
			NSApplication.Init();
		}

		public MacOffscreenStageRenderer(IStageController controller, int width, int height) {
			this.controller = controller;
			Width = width;
			Height = height;

			stage = controller.Stage;
			// Setting the view and the size here lets the stage lay itself out before the first
			// RenderToStream.
			stage.PlatformSpecificView = this;
			stage.Resize(Width, Height);

			// Offscreen rendering draws only on request, so redraw requests from the controller
			// are ignored.
			controller.NeedsRedraw_Raw = () => { };
		}

		public void RenderToStream(Stream stream) {
			using(var colorSpace = CGColorSpace.CreateDeviceRGB()) {
				// Bytes per row of 0 lets CoreGraphics choose the row stride.
				using(var bitmapContext = new CGBitmapContext(null, Width, Height, 8, 0, colorSpace, CGImageAlphaInfo.PremultipliedFirst)) {
					// Flips the bitmap so y grows downward, matching the stage coordinates the
					// drawing code expects.
					bitmapContext.TranslateCTM(0, stage.Height);
					bitmapContext.ScaleCTM(1, -1);

					if(controller.NeedsAddToStage) controller.AddToStage();

					// The context must be set before Draw, since every drawing call goes through
					// it.
					stage.PlatformGraphics.SetNativeDrawingContext(bitmapContext);

					stage.Draw();
					
					var cgImage = bitmapContext.ToImage();

					// We create a temporary url for an image file
					// (Using NSImage.TiffRepresentation won't give us a PNG since it doesn't support writing to PNG
					// so instead we write to the url a file using PNG encoding)
					var tmpFileUrl = NSUrl.FromFilename(Path.GetTempFileName());
					using(var destination = CGImageDestination.Create(tmpFileUrl, UTType.PNG, 1)) {
						destination.AddImage(cgImage);
						destination.Close();
					}

					// Now that we have the file written to the url, just copy out the bytes to the stream so we don't have to deal with
					// the springtime emotions caused by url lifetimes
					using(var fileStream = File.OpenRead(tmpFileUrl.Path)) {
						fileStream.CopyTo(stream);
					}

					// Now delete the tmp file so we don't leave residue lying around
					try {
						// A failed delete is ignored so the PNG already copied to the stream is
						// still returned.
						File.Delete(tmpFileUrl.Path);
					} catch(Exception) {
						// ignore
					}
				}
			}
		}
	}
}
