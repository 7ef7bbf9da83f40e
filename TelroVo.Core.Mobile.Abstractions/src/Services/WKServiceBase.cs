/*
 * Base for services that provides a logger and an HTTP client, both resolved from
 * ServiceHost.SystemServices, and model type lookup through ServiceHost.Services.
 */
using System;
using System.Net.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Toolkit.Mvvm.ComponentModel;
using TelroVo.Core.Mobile.Abstractions.Models;

namespace TelroVo.Core.Mobile.Abstractions.Services
{
    public class WKServiceBase : ObservableObject
    {
        protected ILogger Logger { get; }
        /// <summary>
        /// Page size available to subclasses, 25 unless a subclass changes it.
        /// </summary>
        protected int ItemsForPagination { get; set; } = 25;

        public WKServiceBase()
        {
            // The logger category is the runtime type, so each subclass logs under its own name.
            Logger = ServiceHost.SystemServices.GetService<ILoggerFactory>().CreateLogger(GetType())!;
        }

        protected Type GetModelType(string modelName)
        {
            return ServiceHost.Services.Resolve<WKModelBase>(modelName).GetType();
        }

        protected HttpClient CreateHttpClient()
        {
            // Returns the factory's named client, so its configuration is applied.
            return ServiceHost.SystemServices.GetService<IHttpClientFactory>().CreateClient("kleos");
        }
    }
}
