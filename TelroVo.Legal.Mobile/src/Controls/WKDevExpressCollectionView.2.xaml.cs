/*
 * Builds the control's view tree in code: a list with a letter index, loading placeholders, and
 * empty and unauthorized overlays, all bound to the control's own properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XamarinForms.CollectionView;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Controls
{
	public partial class WKDevExpressCollectionView : ContentView
	{
		/// <summary>
		/// Children join rootLayout in order, so the later empty and unauthorized overlays draw
		/// above the list and the large index letter.
		/// </summary>
		private void InitializeComponent()
		{
			var rootLayout = new AbsoluteLayout();

			wkdevexpresscollectionview = this;
			StyleId = "wkdevexpresscollectionview";

			// Main list with the letter index
			var contentGrid = new Grid
			{
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = 24 },
					new ColumnDefinition { Width = 4 }
				},
				RowDefinitions =
				{
					new RowDefinition { Height = 12 },
					new RowDefinition { Height = GridLength.Star },
					new RowDefinition { Height = 74 }
				}
			};
			AbsoluteLayout.SetLayoutBounds(contentGrid, new Rectangle(0, 0, 1, 1));
			AbsoluteLayout.SetLayoutFlags(contentGrid, AbsoluteLayoutFlags.All);

			WKList = new DXCollectionView { StyleId = "WKList" };
			Grid.SetRow(WKList, 0);
			Grid.SetRowSpan(WKList, 3);
			Grid.SetColumn(WKList, 0);
			Grid.SetColumnSpan(WKList, 3);
			WKList.SetBinding(BindableObject.BindingContextProperty, new Binding(".", source: this));
			WKList.SetBinding(DXCollectionView.ItemTemplateProperty, new Binding("ItemTemplate", source: this));
			WKList.SetBinding(DXCollectionView.ItemsSourceProperty, new Binding("ItemsSource", source: this));
			WKList.SetBinding(DXCollectionView.LoadMoreCommandProperty, new Binding("LoadMoreInternalCommand", source: this));
			WKList.SetValue(DXCollectionView.SelectionModeProperty, Xamarin.Forms.SelectionMode.None);
			contentGrid.Children.Add(WKList);

			var acceleratorFrame = new Frame
			{
				Padding = new Thickness(0),
				BackgroundColor = Color.FromRgb(246, 246, 246),
				CornerRadius = Device.RuntimePlatform == Device.Android ? 16f
					: Device.RuntimePlatform == Device.iOS ? 12f
					: (float)Frame.CornerRadiusProperty.DefaultValue,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Start,
				WidthRequest = 24
			};
			Grid.SetRow(acceleratorFrame, 1);
			Grid.SetColumn(acceleratorFrame, 1);
			acceleratorFrame.SetBinding(BindableObject.BindingContextProperty, new Binding(".", source: this));
			acceleratorFrame.SetBinding(VisualElement.IsVisibleProperty, new MultiBinding
			{
				Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.All },
				Bindings =
				{
					new Binding("AcceleratorSource.Count", converter: (IValueConverter)Application.Current.Resources["GreaterThanZeroConverter"], source: this),
					new Binding("IsShowAccelerator", source: this)
				}
			});

			var acceleratorStack = new StackLayout
			{
				Margin = new Thickness(0, 8, 0, 8),
				Spacing = 0
			};
			acceleratorStack.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("AcceleratorSource", source: this));

			var acceleratorItemTemplate = new DataTemplate();
			var acceleratorItemLoader = new AcceleratorItemTemplateLoader
			{
				parentValues = new object[] { acceleratorItemTemplate, acceleratorStack, acceleratorFrame, contentGrid, rootLayout, this },
				root = this
			};
			((Xamarin.Forms.Internals.IDataTemplate)acceleratorItemTemplate).LoadTemplate = acceleratorItemLoader.LoadDataTemplate;
			BindableLayout.SetItemTemplate(acceleratorStack, acceleratorItemTemplate);

			acceleratorFrame.Content = acceleratorStack;
			contentGrid.Children.Add(acceleratorFrame);

			// Placeholders shown while loading
			SkeletonGrid = new Grid
			{
				StyleId = "SkeletonGrid",
				BackgroundColor = Color.White,
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = 1 },
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = 1 }
				},
				RowDefinitions =
				{
					new RowDefinition { Height = 1 },
					new RowDefinition { Height = GridLength.Star },
					new RowDefinition { Height = 1 }
				}
			};
			Grid.SetRow(SkeletonGrid, 0);
			Grid.SetRowSpan(SkeletonGrid, 3);
			Grid.SetColumn(SkeletonGrid, 0);
			Grid.SetColumnSpan(SkeletonGrid, 3);
			SkeletonGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy", source: this));

			var skeletonList = new Xamarin.Forms.CollectionView
			{
				Margin = new Thickness(0, 16, 0, 0)
			};
			Grid.SetRow(skeletonList, 0);
			Grid.SetRowSpan(skeletonList, 3);
			Grid.SetColumn(skeletonList, 0);
			Grid.SetColumnSpan(skeletonList, 3);

			var skeletonItemTemplate = new DataTemplate();
			var skeletonItemLoader = new SkeletonItemTemplateLoader
			{
				parentValues = new object[] { skeletonItemTemplate, skeletonList, SkeletonGrid, contentGrid, rootLayout, this },
				root = this
			};
			((Xamarin.Forms.Internals.IDataTemplate)skeletonItemTemplate).LoadTemplate = skeletonItemLoader.LoadDataTemplate;
			skeletonList.ItemTemplate = skeletonItemTemplate;
			skeletonList.ItemsSource = new[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "0", "1", "2", "3", "4", "5" };
			SkeletonGrid.Children.Add(skeletonList);

			var topBorder = new StackLayout
			{
				Margin = new Thickness(0, -1, 0, 0),
				BackgroundColor = Color.White,
				HeightRequest = 1
			};
			Grid.SetRow(topBorder, 0);
			Grid.SetRowSpan(topBorder, 1);
			Grid.SetColumn(topBorder, 0);
			Grid.SetColumnSpan(topBorder, 3);
			SkeletonGrid.Children.Add(topBorder);

			var bottomBorder = new StackLayout
			{
				Margin = new Thickness(0, 0, 0, -1),
				BackgroundColor = Color.White,
				HeightRequest = 1
			};
			Grid.SetRow(bottomBorder, 2);
			Grid.SetRowSpan(bottomBorder, 1);
			Grid.SetColumn(bottomBorder, 0);
			Grid.SetColumnSpan(bottomBorder, 3);
			SkeletonGrid.Children.Add(bottomBorder);

			var leftBorder = new StackLayout
			{
				Margin = new Thickness(-1, 0, 0, 0),
				BackgroundColor = Color.White,
				WidthRequest = 1
			};
			Grid.SetRow(leftBorder, 0);
			Grid.SetRowSpan(leftBorder, 3);
			Grid.SetColumn(leftBorder, 0);
			Grid.SetColumnSpan(leftBorder, 1);
			SkeletonGrid.Children.Add(leftBorder);

			var rightBorder = new StackLayout
			{
				Margin = new Thickness(0, 0, -1, 0),
				BackgroundColor = Color.White,
				WidthRequest = 1
			};
			Grid.SetRow(rightBorder, 0);
			Grid.SetRowSpan(rightBorder, 3);
			Grid.SetColumn(rightBorder, 2);
			Grid.SetColumnSpan(rightBorder, 1);
			SkeletonGrid.Children.Add(rightBorder);

			contentGrid.Children.Add(SkeletonGrid);
			rootLayout.Children.Add(contentGrid);

			// Large letter shown while using the index
			GridAcceleratorInfo = new Grid { StyleId = "GridAcceleratorInfo" };
			AbsoluteLayout.SetLayoutBounds(GridAcceleratorInfo, new Rectangle(0.8, 0.035, 60, 60));
			AbsoluteLayout.SetLayoutFlags(GridAcceleratorInfo, AbsoluteLayoutFlags.PositionProportional);
			GridAcceleratorInfo.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsVisibleAcceleratorInfo", source: this));

			GridAcceleratorInfo.Children.Add(new Frame
			{
				Margin = new Thickness(0),
				Padding = new Thickness(0),
				BackgroundColor = Color.FromRgb(246, 246, 246),
				CornerRadius = 30,
				HasShadow = false,
				HeightRequest = 60,
				WidthRequest = 60
			});

			var acceleratorInfoLabel = new Label
			{
				Margin = new Thickness(0, 0, 0, 4),
				FontFamily = "FI-Medium",
				FontSize = 32,
				HorizontalOptions = LayoutOptions.Center,
				TextColor = (Color)Application.Current.Resources["AccentColor"],
				VerticalOptions = LayoutOptions.Center
			};
			acceleratorInfoLabel.SetBinding(Label.TextProperty, new Binding("CharAcceleratorInfo", source: this));
			GridAcceleratorInfo.Children.Add(acceleratorInfoLabel);

			rootLayout.Children.Add(GridAcceleratorInfo);

			// Empty view
			var emptyGrid = new Grid
			{
				ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } },
				RowDefinitions = { new RowDefinition { Height = GridLength.Star } }
			};
			AbsoluteLayout.SetLayoutBounds(emptyGrid, new Rectangle(0, 0, 1, 1));
			AbsoluteLayout.SetLayoutFlags(emptyGrid, AbsoluteLayoutFlags.All);
			emptyGrid.SetBinding(VisualElement.IsVisibleProperty, new MultiBinding
			{
				Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.All },
				Bindings =
				{
					new Binding("IsBusy", converter: (IValueConverter)Application.Current.Resources["BooleanNegationConverter"], source: this),
					new Binding("ItemsSource.Count", converter: (IValueConverter)Application.Current.Resources["ZeroOrNullConverter"], source: this)
				}
			});

			var emptyStack = new StackLayout();
			emptyStack.SetBinding(BindableLayout.ItemTemplateProperty, new Binding("EmptyViewTemplate", source: this));
			BindableLayout.SetItemsSource(emptyStack, new[] { "1" });
			emptyGrid.Children.Add(emptyStack);

			rootLayout.Children.Add(emptyGrid);

			// Not authorized view
			var unauthorizedGrid = new Grid
			{
				Padding = new Thickness(16, 32, 16, 0),
				BackgroundColor = Color.White,
				RowDefinitions =
				{
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Auto }
				}
			};
			AbsoluteLayout.SetLayoutBounds(unauthorizedGrid, new Rectangle(0, 0, 1, 1));
			AbsoluteLayout.SetLayoutFlags(unauthorizedGrid, AbsoluteLayoutFlags.All);
			unauthorizedGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsAuthorized", converter: (IValueConverter)Application.Current.Resources["BooleanNegationConverter"], source: this));

			var unauthorizedIconLabel = new Label
			{
				FontSize = 70,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				HorizontalTextAlignment = TextAlignment.Center,
				Style = (Style)Application.Current.Resources["WkSymbolLabelStyle"],
				Text = "\uEBA7",
				TextColor = (Color)Application.Current.Resources["WkGray4"]
			};
			Grid.SetRow(unauthorizedIconLabel, 0);
			unauthorizedGrid.Children.Add(unauthorizedIconLabel);

			var unauthorizedTitleLabel = new Label
			{
				FontFamily = "FI-Medium",
				FontSize = 20,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				HorizontalTextAlignment = TextAlignment.Center,
				Text = (string)((IMarkupExtension)new TranslateExtension { Text = "General.List.NoAuthorization" }).ProvideValue(null),
				TextColor = (Color)Application.Current.Resources["WkDarkGray"]
			};
			Grid.SetRow(unauthorizedTitleLabel, 1);
			unauthorizedGrid.Children.Add(unauthorizedTitleLabel);

			var unauthorizedMessageLabel = new Label
			{
				FontFamily = "FI-Regular",
				FontSize = 14,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				HorizontalTextAlignment = TextAlignment.Center,
				TextColor = (Color)Application.Current.Resources["WkBlack"]
			};
			Grid.SetRow(unauthorizedMessageLabel, 2);
			unauthorizedMessageLabel.SetBinding(Label.TextProperty, new Binding("UnauthorizedMessage", source: this));
			unauthorizedGrid.Children.Add(unauthorizedMessageLabel);

			rootLayout.Children.Add(unauthorizedGrid);

			Content = rootLayout;
		}
	}
}
