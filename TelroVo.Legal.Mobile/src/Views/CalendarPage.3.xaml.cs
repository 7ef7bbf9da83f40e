/*
 * Calendar page code-behind that passes any supplied type arguments to its base page, then builds
 * the page's XAML-declared controls.
 */
using System;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class CalendarPage : WKContentPageBase
    {
        /// <summary>
        /// Custom constructor
        /// </summary>
        /// <param name="typeArguments">List of type arguments</param>
        public CalendarPage(params Type[] typeArguments) : base(typeArguments)
        {
            // Runs only after the base constructor has taken the type arguments.
            InitializeComponent();
        }
    }
}
