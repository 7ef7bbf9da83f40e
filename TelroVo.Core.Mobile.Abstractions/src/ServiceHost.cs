using System;
using TinyIoC;

namespace TelroVo.Core.Mobile.Abstractions
{
    public static class ServiceHost
    {
        /// <summary>
        /// Provides access to the IServiceProvider.
        /// </summary>
        public static IServiceProvider? SystemServices { get; set; }

        /// <summary>
        /// Always the TinyIoC current container, unlike SystemServices, which stays null until
        /// assigned.
        /// </summary>
        public static TinyIoCContainer Services => TinyIoCContainer.Current;
    }
}
