/*
 * Hands out a new AppCenterLogger per category and holds nothing to dispose.
 */
using Microsoft.Extensions.Logging;

namespace Kleos.Mobile.Logging
{
    [ProviderAlias("AppCenter")]
    public class AppCenterLoggerProvider : ILoggerProvider
    {
        public ILogger CreateLogger(string categoryName) => new AppCenterLogger(this, categoryName);

        public void Dispose() { }
    }
}
