/*
 * Builds, in code, the visual for one note in the case overview list: a separator, then a grid
 * holding the note text, owner avatar and creation date, beside a menu button. Each element binds
 * its data to the note item as its BindingContext. The edit and menu commands bind to the page's
 * view model through the named PageRoot element, and each receives the note item as its parameter.
 * Styles and converters are looked up as resources by key.
 */
using Syncfusion.SfCalendar.XForms;
using Syncfusion.XForms.Buttons;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Models;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
	public partial class CaseOverviewPage : WKContentPageBase
	{

		private View CreateNoteItemView()
		{
			// Inside the item, BindingContext is the note, so page-level commands are reached by
			// binding to this named element's BindingContext.
			var pageRoot = this.FindByName<object>("PageRoot");

			var root = new StackLayout
			{
				Padding = new Thickness(16, 0, 16, 0),
				AutomationId = "CaseOverviewPage_NoteItem"
			};

			var separator = new BoxView
			{
				Style = (Style)GetResource("HorizontalSeparatorStyle")
			};
			// The negated IsFirstItem flag shows the separator above every note except the first.
			separator.SetBinding(VisualElement.IsVisibleProperty,
				new Binding("IsFirstItem", converter: (IValueConverter)GetResource("BooleanNegationConverter")));
			root.Children.Add(separator);

			var itemGrid = new Grid
			{
				Padding = new Thickness(0, 10, 0, 10),
				BackgroundColor = Color.White,
				ColumnSpacing = 0,
				RowSpacing = 12,
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = new GridLength(50) }
				}
			};

			var contentGrid = new Grid
			{
				Margin = new Thickness(0, -3, 38, 0),
				ColumnSpacing = 8,
				RowSpacing = 4,
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Auto },
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = GridLength.Auto }
				},
				RowDefinitions =
				{
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto }
				}
			};
			Grid.SetColumn(contentGrid, 0);
			// Spanning both columns lets the tappable content area reach under the 50-wide menu
			// column, apart from its 38 right margin; the menu button, added later, sits on top
			// there.
			Grid.SetColumnSpan(contentGrid, 2);
			contentGrid.SetBinding(TouchEffect.CommandProperty,
				new Binding("BindingContext.GoToEditNoteCommand", source: pageRoot));
			// The "." path passes the whole note item to the edit command.
			contentGrid.SetBinding(TouchEffect.CommandParameterProperty, new Binding("."));

			var contentLabel = new Label
			{
				Style = (Style)GetResource("WkItemCaseOverviewRegular14BlackStyle")
			};
			Grid.SetRow(contentLabel, 0);
			Grid.SetColumn(contentLabel, 0);
			// Note text fills row 0 across all three columns, and it is hidden when Content is
			// null or empty. The avatar and date share row 1, leaving the third Auto column empty
			// there.
			Grid.SetColumnSpan(contentLabel, 3);
			contentLabel.SetBinding(VisualElement.IsVisibleProperty,
				new Binding("Content", converter: (IValueConverter)GetResource("IsNotNullOrEmptyConverter")));
			contentLabel.SetBinding(Label.TextProperty, new Binding("Content"));
			contentGrid.Children.Add(contentLabel);

			var ownerAvatar = new AvatarView
			{
				Style = (Style)GetResource("AvatarViewSize16Style")
			};
			Grid.SetRow(ownerAvatar, 1);
			Grid.SetColumn(ownerAvatar, 0);
			ownerAvatar.SetBinding(AvatarView.TextProperty, new Binding("OwnerInitials"));
			ownerAvatar.SetBinding(AvatarView.ColorProperty, new Binding("OwnerColorHex"));
			contentGrid.Children.Add(ownerAvatar);

			var creationDateLabel = new Label
			{
				Style = (Style)GetResource("WkItemCaseOverviewRegular12GrayStyle")
			};
			Grid.SetRow(creationDateLabel, 1);
			Grid.SetColumn(creationDateLabel, 1);
			creationDateLabel.SetBinding(VisualElement.IsVisibleProperty,
				new Binding("CreationDate", converter: (IValueConverter)GetResource("IsNotNullOrEmptyConverter")));
			// The LocalDateTimeConverter resource formats CreationDate; the label is hidden when
			// that value is null or empty.
			creationDateLabel.SetBinding(Label.TextProperty,
				new Binding("CreationDate", converter: (IValueConverter)GetResource("LocalDateTimeConverter_dd_MMM_yyy_hh_mm_today")));
			contentGrid.Children.Add(creationDateLabel);

			itemGrid.Children.Add(contentGrid);

			var menuButton = new SfButton
			{
				AutomationId = "CaseOverviewPage_NoteItem_3DotsButton",
				Style = (Style)GetResource("SfButtonCaseOverviewStyle"),
				Text = "\uE415",
				TextColor = (Color)GetResource("AccentColor")
			};
			Grid.SetColumn(menuButton, 1);
			menuButton.SetBinding(SfButton.CommandProperty,
				new Binding("BindingContext.OpenMenuCommand", source: pageRoot));
			// As with the content area, the menu command gets the note item itself.
			menuButton.SetBinding(SfButton.CommandParameterProperty, new Binding("."));
			itemGrid.Children.Add(menuButton);

			root.Children.Add(itemGrid);

			return root;
		}
	}
}
