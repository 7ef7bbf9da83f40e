/*
 * Builds the sub-cases tab content as a data template whose grid holds a single list view, bound
 * to the page's view model so it can show the SubCases items and a busy state driven by
 * IsSkeletonVisible.
 */
using System;
using Microsoft.Toolkit.Mvvm.Messaging;
using Xamarin.Forms;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Controls;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.CommunityToolkit.Helpers;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class CaseDetailsPage : WKContentPageBase
    {
        private DataTemplate CreateSubCasesTemplate()
        {
            // The factory runs per instantiation, so each use gets its own grid and list.
            return new DataTemplate(() =>
            {
                var grid = new Grid();

                var subCasesList = new WKSfListView();
                // Taking the context from PageRoot makes the list bind to the page's view model
                // rather than whatever context the template host assigns.
                subCasesList.SetBinding(BindingContextProperty, new Binding(nameof(BindingContext), source: PageRoot));
                subCasesList.SetDynamicResource(WKSfListView.CustomStyleProperty, "SubCaseItemStyle");
                subCasesList.SetBinding(WKSfListView.ItemsSourceProperty, "SubCases");
                subCasesList.SetValue(WKSfListView.HeaderTemplateProperty, new DataTemplate(() => new StackLayout
                {
                    HeightRequest = 24d
                }));

                // With the All condition, IsBusy is true only while every added binding is true;
                // adding bindings tightens it.
                var isBusyBinding = new MultiBinding
                {
                    Converter = new VariableMultiValueConverter
                    {
                        ConditionType = MultiBindingCondition.All
                    }
                };
                isBusyBinding.Bindings.Add(new Binding("IsSkeletonVisible"));
                subCasesList.SetBinding(WKSfListView.IsBusyProperty, isBusyBinding);

                grid.Children.Add(subCasesList);
                return grid;
            });
        }
    }
}
