/*
 * Loads each image by its file path once and keeps the result, success or not, in a concurrent map
 * keyed by that path string. EnqueueImage opens the file and hands the stream to the platform's
 * LoadImageFromStream. HasImage and GetImageOrDefault only read the map and never load, so they
 * give false or null until the image has been enqueued.
 */
using System.Collections.Concurrent;
using System.Drawing;
using System.IO;
using WelreLio.Sys.Logging;

namespace WelreLio.Graphics.Imaging
{
    /// <summary>
    /// Keeps the images of a platform (of type T) by key. An image is loaded when it is enqueued;
    /// one that can't be read is remembered as missing and not tried again.
    /// </summary>
    public abstract class ImageManager<T> : IImageManager where T : class
    {
        private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Graphics.Imaging.ImageManager");

        /// <summary>
        /// Keys are ImageKey.FilePath exactly as given, so two spellings of one file are kept as
        /// two entries.
        /// </summary>
        private readonly ConcurrentDictionary<string, ImageLoadResult<T>> images = new ConcurrentDictionary<string, ImageLoadResult<T>>();

        protected abstract ImageLoadResult<T> LoadImageFromStream(Stream stream);

        protected abstract ImageLoadResult<T> LoadImageFile(string filePath);

        protected abstract ImageLoadResult<T> LoadFileTypeIconForFile(string filePath);

        protected abstract T ResizeImage(T image, SizeF newSize);

        protected abstract T AddBackgroundToImage(T image, Color backgroundColor);

        public abstract Color GetImageColor(ImageKey key);

        public abstract Color GetImageColor(T image);

        public bool HasImage(ImageKey key)
        {
            return !key.IsEmpty && images.TryGetValue(key.FilePath, out var result) && result.Success;
        }

        public T GetImageOrDefault(ImageKey key)
        {
            return !key.IsEmpty && images.TryGetValue(key.FilePath, out var result) && result.Success ? result.Image : null;
        }

        public void EnqueueImage(ImageKey key)
        {
            if (key.IsEmpty)
                return;
            // Two threads enqueuing the same path at once may both run Load, but only one result
            // is stored for the path.
            images.GetOrAdd(key.FilePath, Load);
        }

        private ImageLoadResult<T> Load(string filePath)
        {
            try
            {
                using (var stream = File.OpenRead(filePath))
                    return LoadImageFromStream(stream);
            }
            catch (IOException e)
            {
                logger.Warn(LogMessage.Create("The image {0} could not be read: {1}", filePath, e.Message));
                // The empty result has Success false, which HasImage and GetImageOrDefault treat
                // like an image that isn't there.
                return new ImageLoadResult<T>();
            }
        }
    }
}
