/*
 * Builds the row template for the add menu. Each row is a grid with a fixed 20-unit icon column
 * and a star-width name column, and tapping a row sends that row's item to the page's add-menu
 * command. Styles come from the page's resources, or else from the application's.
 */
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
	public partial class TimesheetFormPage : WKContentPageBase
	{

		private DataTemplate CreateAddMenuItemTemplate()
		{
			return new DataTemplate(() =>
			{
				var grid = new Grid
				{
					ColumnDefinitions =
					{
						new ColumnDefinition { Width = new GridLength(20) },
						new ColumnDefinition { Width = GridLength.Star }
					},
					ColumnSpacing = 8,
					HeightRequest = 34
				};

				var tap = new TapGestureRecognizer();
				// The source is the element named PageRoot, so the command comes from the page's
				// view model rather than from the row's item.
				tap.SetBinding(TapGestureRecognizer.CommandProperty,
					new Binding("BindingContext.SelectedAddMenuItemCommand", source: FindByName("PageRoot")));
				// "." passes the row's own bound item as the command parameter.
				tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
				tap.NumberOfTapsRequired = 1;
				grid.GestureRecognizers.Add(tap);

				var iconLabel = new Label
				{
					Style = FindStyle("WkContextualMenuIconFontWhiteStyle"),
					Text = "\uEBB8"
				};
				grid.Children.Add(iconLabel);

				var nameLabel = new Label();
				Grid.SetColumn(nameLabel, 1);
				nameLabel.Style = FindStyle("WkContextualMenuRegular16WhiteStyle");
				nameLabel.SetBinding(Label.TextProperty, "Name");
				grid.Children.Add(nameLabel);

				return grid;
			});
		}

		private Style FindStyle(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
			{
				return (Style)value;
			}

			// Reached when the page has no resources or no entry for the key, so page entries
			// override application entries.
			return (Style)Application.Current.Resources[key];
		}
	}
}
