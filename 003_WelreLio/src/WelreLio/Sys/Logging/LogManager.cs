/*
 * Loggers from GetLogger share the static Level and Output, which are read at each write, so
 * changing either one affects loggers already handed out. A written line looks like "WARN
 * ImageManager [7]: text".
 */
using System;
using System.IO;

namespace WelreLio.Sys.Logging
{
    public enum LogLevel
    {
        Debug,
        Info,
        Warn,
        Error,
        /// <summary>
        /// Off is above every level a logger writes at, so setting it silences all output.
        /// </summary>
        Off
    }

    /// <summary>
    /// Hands out named loggers that write one line per message to the current output, standard
    /// error unless set otherwise, from the current level up.
    /// </summary>
    public static class LogManager
    {
        public static LogLevel Level { get; set; } = LogLevel.Warn;

        public static TextWriter Output { get; set; } = Console.Error;

        public static ILogger GetLogger(string name)
        {
            return new TextLogger(name);
        }

        private sealed class TextLogger : ILogger
        {
            private readonly string name;

            public TextLogger(string name)
            {
                this.name = name;
            }

            public void Debug(LogMessage message, int eventId = 0) => Write(LogLevel.Debug, message, eventId);

            public void Info(LogMessage message, int eventId = 0) => Write(LogLevel.Info, message, eventId);

            public void Warn(LogMessage message, int eventId = 0) => Write(LogLevel.Warn, message, eventId);

            public void Error(LogMessage message, int eventId = 0) => Write(LogLevel.Error, message, eventId);

            private void Write(LogLevel level, LogMessage message, int eventId)
            {
                // With the default Warn, Debug and Info messages are dropped, and Warn and Error
                // messages are written.
                if (level < Level)
                    return;
                // Keeps the part after the last dot, so "WelreLio.Graphics.Imaging.ImageManager"
                // gives "ImageManager"; LastIndexOf gives -1 for a name with no dot, so that name
                // is kept whole.
                var shortName = name.Substring(name.LastIndexOf('.') + 1);
                var id = eventId != 0 ? $" [{eventId}]" : "";
                // Locks the writer that is current at this call, so lines from threads sharing it
                // don't interleave.
                lock (Output)
                {
                    Output.WriteLine($"{level.ToString().ToUpperInvariant()} {shortName}{id}: {message}");
                }
            }
        }
    }
}
