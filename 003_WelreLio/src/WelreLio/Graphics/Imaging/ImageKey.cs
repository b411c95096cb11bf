namespace WelreLio.Graphics.Imaging
{
    /// <summary>
    /// Names an image: the path of its file.
    /// </summary>
    public readonly struct ImageKey
    {
        public string FilePath { get; }

        public ImageKey(string filePath)
        {
            FilePath = filePath;
        }

        public bool IsEmpty => string.IsNullOrEmpty(FilePath);
    }

    /// <summary>
    /// A decoded image and the facts about it.
    /// </summary>
    public class ImageLoadResult<T>
    {
        public T Image { get; set; }

        public System.Drawing.SizeF FullSize { get; set; }

        public int BitsPerPixel { get; set; }

        public bool Success { get; set; }
    }

    /// <summary>
    /// Loads and keeps the images that stages draw.
    /// </summary>
    public interface IImageManager
    {
        /// <summary>
        /// Asks for the image to be loaded.
        /// </summary>
        void EnqueueImage(ImageKey key);
    }
}
