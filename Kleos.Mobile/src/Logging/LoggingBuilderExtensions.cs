using Microsoft.Extensions.Logging;

namespace Kleos.Mobile.Logging
{
    /// <summary>
    /// The app's logging: what is logged goes to App Center through the AppCenterLogger.
    /// </summary>
    public static class LoggingBuilderExtensions
    {
        public static ILoggingBuilder ConfigureLogging(this ILoggingBuilder builder) => builder.AddProvider(new AppCenterLoggerProvider());
    }
}
