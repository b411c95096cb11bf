// Stand-in for the macOS Foundation API that 001_WelreLioDrawingMac calls. Only the called
// members are here.
using System;
using System.IO;
using CoreText;

namespace Foundation
{
    public class NSObject : IDisposable
    {
        /// <summary>
        /// This stand-in has no main thread of its own: the action runs at once.
        /// </summary>
        public void InvokeOnMainThread(Action action) => action();

        public virtual void Dispose()
        {
        }
    }

    public class NSDictionary : NSObject
    {
    }

    public class NSAttributedString : NSObject
    {
        internal string Value { get; }
        internal CTStringAttributes Attributes { get; }

        public NSAttributedString(string value, CTStringAttributes attributes)
        {
            Value = value;
            Attributes = attributes;
        }
    }

    public class NSData : NSObject
    {
        internal byte[] Bytes { get; }

        private NSData(byte[] bytes)
        {
            Bytes = bytes;
        }

        public static NSData FromStream(Stream stream)
        {
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return new NSData(memory.ToArray());
            }
        }
    }

    public class NSUrl : NSObject
    {
        public string Path { get; }

        private NSUrl(string path)
        {
            Path = path;
        }

        public static NSUrl FromFilename(string fileName) => new NSUrl(System.IO.Path.GetFullPath(fileName));
    }
}
