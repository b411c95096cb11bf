using System.IO;
using SkiaSharp;
using Xunit;

namespace WelreLio.Tests
{
    public class RenderTests
    {
        private static SKColor Pixel(string png, int x, int y)
        {
            using var bitmap = SKBitmap.Decode(png);
            Assert.Equal(1024, bitmap.Width);
            Assert.Equal(640, bitmap.Height);
            return bitmap.GetPixel(x, y);
        }

        private static bool IsBox(SKColor color) => color.Red > 200 && color.Green > 200 && color.Blue > 200;

        [Fact]
        public void RenderDrawsTheThoughtWithItsLinkedThoughtsAsBoxes()
        {
            using var start = new Start();
            var brainId = start.Import(start.Write("garden.txt", "Garden\n\tTomatoes\nShed\n"));
            var png = Path.Combine(start.Folder, "garden.png");

            var (code, output) = start.Run("render", brainId.ToString(), png);
            Assert.Equal(0, code);
            Assert.Contains("Rendered \"garden\"", output);
            // The home thought "garden" in the middle, its children Garden and Shed in the row below.
            // (Pixels are taken in the boxes' padding, above their text.)
            Assert.True(IsBox(Pixel(png, 512, 308)));
            Assert.True(IsBox(Pixel(png, 341, 513)));
            Assert.True(IsBox(Pixel(png, 683, 513)));
            Assert.False(IsBox(Pixel(png, 512, 103)));

            // A thought without links is drawn alone.
            var solo = start.Import(start.Write("solo.txt", "Solo\n"));
            var alone = Path.Combine(start.Folder, "solo.png");
            Assert.Equal(0, start.Run("render", solo.ToString(), alone).Code);
            Assert.True(IsBox(Pixel(alone, 512, 308)));
            Assert.False(IsBox(Pixel(alone, 341, 513)));
            Assert.False(IsBox(Pixel(alone, 512, 513)));
        }
    }
}
