/*
 * Loggers take a LogMessage at one of four levels, plus an optional nonzero event id.
 */
namespace WelreLio.Sys.Logging
{
    public interface ILogger
    {
        void Debug(LogMessage message, int eventId = 0);

        void Info(LogMessage message, int eventId = 0);

        void Warn(LogMessage message, int eventId = 0);

        void Error(LogMessage message, int eventId = 0);
    }
}
