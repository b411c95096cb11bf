using System.IO;
using WelreLio.Graphics;

namespace WelreLio.OffscreenStage
{
    /// <summary>
    /// Draws a stage without a window and writes the picture as PNG.
    /// </summary>
    public interface IOffscreenStageRenderer
    {
        int Width { get; set; }

        int Height { get; set; }

        void RenderToStream(Stream stream);
    }

    public interface IOffscreenStageRendererFactory
    {
        IOffscreenStageRenderer Create(IStageController controller, int width, int height);
    }
}
