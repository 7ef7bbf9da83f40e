/*
 * Forwards Microsoft.Extensions.Logging entries to AppCenter and keeps only Error and Critical. A
 * Critical entry that carries an exception becomes a crash report with the signed-in user and, for
 * API failures, the request and response details. Every other entry that passes becomes an
 * analytics event named by its formatted message. The identity service is resolved on each call,
 * so entries logged before login record a null user id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Microsoft.Extensions.Logging;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.Services.Remote;

namespace Kleos.Mobile.Logging
{
    public class AppCenterLogger : ILogger
    {
        private readonly AppCenterLoggerProvider provider;
        private readonly string category;


        public AppCenterLogger(AppCenterLoggerProvider loggerProvider, string categoryName)
        {
            provider = loggerProvider;
            category = categoryName;
        }


        /// <summary>
        /// Scopes are not supported: callers get null back, which a using statement accepts.
        /// </summary>
        public IDisposable BeginScope<TState>(TState state) => default;

        public bool IsEnabled(LogLevel logLevel)
        {
            // Error and greater
            return logLevel >= LogLevel.Error;
        }

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
        {
            if (!IsEnabled(logLevel))
                return;

            var identityService = ServiceHost.Services.Resolve<IIdentityService>();
            // Example: a Critical log with an ApiException of status 404 becomes a crash report
            // with StatusCode "404". An Error log, a Critical log without an exception, or a
            // TaskCanceledException falls through to an analytics event instead.
            if (logLevel >= LogLevel.Critical && exception != null && !(exception is TaskCanceledException))
            {
                var properties = new Dictionary<string, string>()
                {
                    { "UserId", identityService.User?.UserId.ToString() }
                };
                if (exception is ApiException apiException)
                {
                    properties["RequestUri"] = apiException.RequestUri?.ToString();
                    properties["StatusCode"] = ((int)apiException.StatusCode).ToString();

                    if (!string.IsNullOrWhiteSpace(apiException.RequestBody))
                        properties["RequestBody"] = apiException.RequestBody;

                    if (!string.IsNullOrWhiteSpace(apiException.ResponseBody))
                        properties["ResponseBody"] = apiException.ResponseBody;

                    if (apiException.Error != null)
                    {
                        properties["ErrorMessage"] = apiException.Error.Message;
                        properties["ErrorDetails"] = apiException.Error.Details;
                        properties["ErrorCode"] = apiException.Error.Code.ToString();
                    }
                }
                // Returning here keeps a crash-reported entry from also being sent as an event.
                Crashes.TrackError(exception, properties);
                return;
            }

            var message = formatter(state, exception);
            var attributes = new Dictionary<string, string>()
            {
                { "UserId", identityService.User?.UserId.ToString() },
                { "Level", logLevel.ToString() },
                { "Category", category }
            };
            Analytics.TrackEvent(message, attributes);
        }
    }
}
