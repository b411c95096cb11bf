using System;

namespace WelreLio.Sys.Logging
{
    /// <summary>
    /// A log text. The format is applied only when arguments are given, so a text that holds
    /// braces of its own (a path, a JSON value) is kept as it is.
    /// </summary>
    public sealed class LogMessage
    {
        public string Text { get; }

        private LogMessage(string text)
        {
            Text = text;
        }

        public static LogMessage Create(string format, params object[] args)
        {
            if (args == null || args.Length == 0)
                return new LogMessage(format);
            try
            {
                return new LogMessage(string.Format(format, args));
            }
            catch (FormatException)
            {
                return new LogMessage(format + " " + string.Join(", ", args));
            }
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
