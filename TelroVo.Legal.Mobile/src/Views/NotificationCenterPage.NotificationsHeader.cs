/*
 * Builds a Grid holding a CollectionViewHeader whose properties bind to the view model of an
 * element named "PageRoot". That element is found by searching the name scopes of parentValues.
 * Resources are looked up in the parents' Resources first and then in the application's resources.
 * parentValues must be set before LoadDataTemplate runs.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using TelroVo.Legal.Mobile.Controls;

namespace TelroVo.Legal.Mobile.Views
{
	public partial class NotificationCenterPage : global::TelroVo.Core.Mobile.Abstractions.Views.WKContentPageBase
	{
		private sealed partial class dp
		{
			/// <summary>
			/// Both lookups walk this array in order, and the first match wins.
			/// </summary>
			internal object[] parentValues;

			internal object LoadDataTemplate()
			{
				var root = new Grid();
				NameScope.SetNameScope(root, new NameScope());

				var header = new CollectionViewHeader();

				object pageRoot = FindByName("PageRoot");
				// Each binding reads from the page's BindingContext rather than the header's own
				// context.
				header.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.NotificationsCount", source: pageRoot));
				header.SetBinding(CollectionViewHeader.IsVisibleChipsProperty, new Binding("BindingContext.NotificationsFiltered", source: pageRoot));
				// If the converter key is not found, the cast yields null and the count is passed
				// through without conversion.
				header.SetBinding(CollectionViewHeader.LabelFirstProperty, new Binding("BindingContext.NotificationsTotalCount", converter: (IValueConverter)FindResource("CountToStringConverter"), source: pageRoot));
				// The style is assigned once with SetValue and not bound.
				header.SetValue(CollectionViewHeader.LabelFirstStyleProperty, FindResource("WkItemCaseOverviewRegular14GrayStyle"));
				header.SetBinding(CollectionViewHeader.RemoveFilterCommandProperty, new Binding("BindingContext.RemoveFilterNotificationsCommand", source: pageRoot));
				header.SetBinding(CollectionViewHeader.SelectedFiltersProperty, new Binding("BindingContext.SelectedFiltersNotifications", source: pageRoot));
				header.SetBinding(CollectionViewHeader.ShowFiltersCommandProperty, new Binding("BindingContext.ShowFiltersNotificationsCommand", source: pageRoot));

				root.Children.Add(header);
				return root;
			}

			private object FindByName(string name)
			{
				foreach (object parent in parentValues)
				{
					if (parent is BindableObject bindable)
					{
						INameScope scope = NameScope.GetNameScope(bindable);
						// Parents that have no name scope are skipped through the null-conditional
						// call.
						object value = scope?.FindByName(name);
						if (value != null)
							return value;
					}
				}
				return null;
			}

			private object FindResource(string key)
			{
				foreach (object parent in parentValues)
				{
					// Parents that are not VisualElements are skipped.
					if (parent is VisualElement element && element.Resources.TryGetValue(key, out object value))
						return value;
				}
				// Application resources are only the fallback, so null is returned when neither
				// source has the key.
				if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out object appValue))
					return appValue;
				return null;
			}
		}
	}
}
