/*
 * Hands out a fresh MacOffscreenStageRenderer on each call, passing the controller, width and
 * height straight through.
 */
using WelreLio.Graphics;
using WelreLio.OffscreenStage;

namespace WelreLio.Drawing.Mac
{
	public class MacOffscreenStageRendererFactory : IOffscreenStageRendererFactory
	{
		public IOffscreenStageRenderer Create(IStageController controller, int width, int height)
		{
			return new MacOffscreenStageRenderer(controller, width, height);
		}
	}
}
