/*
 * Creates stages that each receive a new MacGraphics wired to one shared image manager, and builds
 * offscreen renderers for a controller at a given pixel size.
 */
using WelreLio.Graphics;
using WelreLio.Graphics.Imaging;
using WelreLio.OffscreenStage;

namespace WelreLio.Drawing.Mac {
	public class MacGraphicsManager : IGraphicsManager {
		readonly MacImageManager imageManager = new MacImageManager();

		public IImageManager ImageManager { get { return imageManager; } }

		public Stage CreateStage() {
			var graphics = new MacGraphics(imageManager);
			var stage = new Stage(graphics);
			graphics.SetStage(stage);

			return stage;
		}

		public IOffscreenStageRenderer CreateOffscreenStageRenderer(IStageController controller, int width, int height) { return new MacOffscreenStageRenderer(controller, width, height); }
	}
}
