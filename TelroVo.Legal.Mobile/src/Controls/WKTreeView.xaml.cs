/*
 * A Xamarin.Forms view that wraps a Syncfusion tree view (`treeView`) and switches between it and
 * two empty-state views (`emptyStateLabel`, `emptyState`). The other bindable properties are plain
 * get/set wrappers. Changes to four of them (`IsVisibleChevron`, `IsExploded`, `ItemsSource` and
 * `AuthorizationClaim`) run static callbacks that act on the inner controls or on `IsAuthorized`.
 * Setting `AuthorizationClaim` asks a service resolved from `ServiceHost` whether the claim is
 * present and writes the answer into `IsAuthorized`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.TreeView.Engine;
using Syncfusion.XForms.TreeView;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Legal.Mobile;
using TelroVo.Legal.Mobile.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WKTreeView : ContentView
    {
        public static BindableProperty IsBusyProperty =
            BindableProperty.Create("IsBusy", typeof(bool), typeof(WKTreeView), false, BindingMode.TwoWay);

        /// <summary>
        /// Xamarin runs the callback only when the value changes, so while the value stays at its
        /// default of false the expander width is whatever the XAML gave it.
        /// </summary>
        public static BindableProperty IsVisibleChevronProperty =
            BindableProperty.Create("IsVisibleChevron", typeof(bool), typeof(WKTreeView), false, BindingMode.TwoWay, propertyChanged: SetVisibleChevron);

        /// <summary>
        /// The default is true, but as with the chevron, `AutoExpandMode` is only pushed to the
        /// tree once a different value is set.
        /// </summary>
        public static BindableProperty IsExplodedProperty =
            BindableProperty.Create("IsExploded", typeof(bool), typeof(WKTreeView), true, BindingMode.TwoWay, propertyChanged: SetIsExploded);

        /// <summary>
        /// Its callback decides which of the tree, the label or the generic empty state is visible.
        /// </summary>
        public static BindableProperty ItemsSourceProperty =
            BindableProperty.Create("ItemsSource", typeof(IEnumerable<object>), typeof(WKTreeView), null, BindingMode.TwoWay, propertyChanged: SetItemsSource);

        public static BindableProperty ItemTemplateProperty =
            BindableProperty.Create("ItemTemplate", typeof(DataTemplate), typeof(WKTreeView), null, BindingMode.TwoWay);

        public static BindableProperty EmptyStateMessageProperty =
            BindableProperty.Create("EmptyStateMessage", typeof(string), typeof(WKTreeView), null, BindingMode.TwoWay);

        public static BindableProperty IsAuthorizedProperty =
            BindableProperty.Create("IsAuthorized", typeof(bool), typeof(WKTreeView), true, BindingMode.TwoWay);

        /// <summary>
        /// Setting a non-empty claim overwrites `IsAuthorized`, so a value bound to `IsAuthorized`
        /// directly can be replaced by the claim check.
        /// </summary>
        public static BindableProperty AuthorizationClaimProperty =
             BindableProperty.Create("AuthorizationClaim", typeof(string), typeof(WKTreeView), null, BindingMode.TwoWay, propertyChanged: OnAuthorizationChanged);

        public static BindableProperty UnauthorizedMessageProperty =
             BindableProperty.Create("UnauthorizedMessage", typeof(string), typeof(WKTreeView), string.Empty, BindingMode.TwoWay);

        public WKTreeView()
        {
            InitializeComponent();
            // Must follow `InitializeComponent`, which creates `treeView`.
            treeView.RefreshView(true);
        }

        public bool IsBusy
        {
            get
            {
                return (bool)GetValue(IsBusyProperty);
            }
            set
            {
                SetValue(IsBusyProperty, value);
            }
        }

        public bool IsVisibleChevron
        {
            get
            {
                return (bool)GetValue(IsVisibleChevronProperty);
            }
            set
            {
                SetValue(IsVisibleChevronProperty, value);
            }
        }

        public bool IsExploded
        {
            get
            {
                return (bool)GetValue(IsExplodedProperty);
            }
            set
            {
                SetValue(IsExplodedProperty, value);
            }
        }

        public IEnumerable<object> ItemsSource
        {
            get
            {
                return (IEnumerable<object>)GetValue(ItemsSourceProperty);
            }
            set
            {
                SetValue(ItemsSourceProperty, value);
            }
        }

        public string EmptyStateMessage
        {
            get
            {
                return (string)GetValue(EmptyStateMessageProperty);
            }
            set
            {
                SetValue(EmptyStateMessageProperty, value);
            }
        }

        public DataTemplate ItemTemplate
        {
            get
            {
                return (DataTemplate)GetValue(ItemTemplateProperty);
            }
            set
            {
                SetValue(ItemTemplateProperty, value);
            }
        }

        public bool IsAuthorized
        {
            get
            {
                return (bool)GetValue(IsAuthorizedProperty);
            }
            set
            {
                SetValue(IsAuthorizedProperty, value);
            }
        }

        public string AuthorizationClaim
        {
            get
            {
                return (string)GetValue(AuthorizationClaimProperty);
            }
            set
            {
                SetValue(AuthorizationClaimProperty, value);
            }
        }

        public string UnauthorizedMessage
        {
            get
            {
                return (string)GetValue(UnauthorizedMessageProperty);
            }
            set
            {
                SetValue(UnauthorizedMessageProperty, value);
            }
        }

        /// <summary>
        /// Gives every node its measured height and sets `Handled`, so the tree keeps that height
        /// rather than its own.
        /// </summary>
        void TreeView_QueryNodeSize(object sender, QueryNodeSizeEventArgs e)
        {
            e.Height = e.GetActualNodeHeight();
            e.Handled = true;
        }

        private static void SetVisibleChevron(BindableObject bindable, object oldValue, object newValue)
        {
            // Any non-bool value is ignored. A width of 0 collapses the expander column and 40
            // shows it.
            if (newValue is bool isVisibleChevron)
            {
                ((WKTreeView)bindable).treeView.ExpanderWidth = isVisibleChevron ? 40 : 0;
            }
        }

        private static void SetIsExploded(BindableObject bindable, object oldValue, object newValue)
        {
            // True expands every node automatically and false leaves all nodes collapsed.
            if (newValue is bool isExploded)
            {
                ((WKTreeView)bindable).treeView.AutoExpandMode = isExploded ? AutoExpandMode.AllNodesExpanded : AutoExpandMode.None;
            }
        }

        private static void SetItemsSource(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WKTreeView)bindable;
            // Starts true so that a null, empty or non-matching value leaves the tree hidden. In
            // that case the inner tree's `ItemsSource` is not cleared, only hidden.
            var noItems = true;
            if (newValue is IEnumerable<object> collection && collection.Any())
            {
                control.treeView.ItemsSource = control.ItemsSource;
                // Re-reads the property, which holds the new value during this callback, so a
                // non-empty collection gives false here.
                noItems = control.ItemsSource == null || !control.ItemsSource.Any();
            }

            control.treeView.IsVisible = !noItems;
            // The text label appears only when there are no items and a message is set. For
            // example, an empty list with message "None" shows the label.
            control.emptyStateLabel.IsVisible = noItems && !string.IsNullOrWhiteSpace(control.EmptyStateMessage);
            // When there are no items and no usable message, the generic `emptyState` view shows
            // instead. So at most one of the three views is visible.
            control.emptyState.IsVisible = noItems && !control.emptyStateLabel.IsVisible;
        }

        private static void OnAuthorizationChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // A null or empty claim leaves `IsAuthorized` untouched rather than resetting it.
            if (newValue is string value && !string.IsNullOrEmpty(value))
            {
                // The service is resolved on every change. The claim string is passed to
                // `Contains` as it is.
                IAuthorizationService authorizationService = ServiceHost.Services.Resolve<IAuthorizationService>();
                ((WKTreeView)bindable).IsAuthorized = authorizationService.Contains(value);
            }
        }
    }
}
