/*
 * Static lookup tables from route names to types. Routes maps only "logout" to its page, while
 * ViewModels maps both "login" and "logout" to their view models.
 */
using System;
using System.Collections.Generic;
using Kleos.Mobile.ViewModels;
using Kleos.Mobile.Views;
using TelroVo.Core.Mobile.Abstractions.ViewModels;


namespace Kleos.Mobile.Navigation
{
    public static class RoutingTables
    {
        public static Dictionary<string, Type> Routes { get; } = new Dictionary<string, Type>()
        {
            ["logout"] = typeof(LogoutPage)
        };

        public static Dictionary<string, Type> ViewModels { get; } = new Dictionary<string, Type>()
        {
            ["login"] = typeof(LoginViewModel),
            ["logout"] = typeof(LogoutViewModel)
        };
    }
}
