/*
 * Builds, in code, the view for one appointment entry in the calendar page's list and returns its
 * root. The same content is laid out twice: a three-row grid of labels shown only on Android, and
 * a single label with formatted text shown on every other platform. All bindings resolve against
 * the inherited binding context, which must expose Appointment.Subject, Appointment.Location,
 * Label.Caption and Label.Color. Text colours are derived from Label.Color through the
 * FullDayTextColorConverter resource. Icon and line-break text is produced through the
 * CalendarVisibiliyTextConverter resource.
 */
using System;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Legal.Mobile.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views
{
    public partial class CalendarPage : WKContentPageBase
    {
        /// <summary>
        /// Returns the white root grid typed as object. Every binding below has a relative path, so
        /// nothing shows until a binding context is assigned to the root or inherited from a
        /// parent.
        /// </summary>
        private object LoadAppointmentDataTemplate()
        {
            // The white root sits under the coloured container and is only visible where the
            // coloured grids do not cover it.
            Grid root = new Grid();
            root.BackgroundColor = Color.White;
            root.VerticalOptions = LayoutOptions.FillAndExpand;

            // The container grid holds both platform variants in the same cell. Because only one
            // variant is visible, they do not show on top of each other.
            Grid container = new Grid();
            container.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Label.Color"));
            container.VerticalOptions = LayoutOptions.FillAndExpand;

            Grid panel = new Grid();

            panel.Padding = new Thickness(8, 1, 6, 1);

            // Label.Color is painted on the container and again on each variant grid, so the
            // coloured area stays the same whichever variant is shown.
            panel.SetBinding(Grid.BackgroundColorProperty, new Binding("Label.Color"));

            panel.HorizontalOptions = LayoutOptions.StartAndExpand;
            // Android-only variant. On other platforms the panel is built and bound but stays
            // hidden.
            panel.IsVisible = Device.RuntimePlatform == Device.Android ? true : false;

            // The converter parses the string into three content-sized rows: row 0 holds the
            // subject, row 1 the location line and row 2 the caption line.
            panel.RowDefinitions = (RowDefinitionCollection)new RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("Auto,Auto,Auto");

            // The panel is only visible on Android, where the spacing is 0, so the 2 set for other
            // platforms has no visible effect.
            panel.RowSpacing = Device.RuntimePlatform == Device.Android ? 0 : 2;

            panel.VerticalOptions = LayoutOptions.Start;

            // The negative bottom margin pulls the next row 4 units closer to the subject.
            // CharacterWrap lets long text break at any character instead of only at word
            // boundaries.
            var listTimeLabel = new Label() { Margin = new Thickness(0, 0, 0, -4), LineBreakMode = LineBreakMode.CharacterWrap};
            Grid.SetRow(listTimeLabel, 0);
            // The object array gives the resource lookup the label, its containers and the page,
            // in order from innermost to outermost.
            listTimeLabel.Style = (Style)(new StaticResourceExtension { Key = "WkCalendarRegular10BlackStyle" }.ProvideValue(new ServiceProvider(new object[]{
                        listTimeLabel,
                        panel,
                        this
                    })));
            // Although the variable is named listTimeLabel, this row shows the appointment
            // subject.
            listTimeLabel.SetBinding(Label.TextProperty, new Binding("Appointment.Subject"));
            // The text colour is not taken directly from Label.Color. It is whatever
            // FullDayTextColorConverter returns for that colour, so the text can stay readable on
            // the background painted with the same value.
            listTimeLabel.SetBinding(Label.TextColorProperty, new Binding("Label.Color", BindingMode.OneWay, (IValueConverter)new StaticResourceExtension { Key = "FullDayTextColorConverter" }.ProvideValue(new ServiceProvider(new object[]{
                        this,
                        listTimeLabel,
                        panel,
                        this
                    }))));
                    
            panel.Children.Add(listTimeLabel);

            var stackLayoutLoaction = new StackLayout() { Orientation = StackOrientation.Horizontal, Spacing = 0};
            Grid.SetRow(stackLayoutLoaction, 1);
            // The whole location row is visible or hidden according to IsNotNullOrEmptyConverter
            // applied to Appointment.Location. The icon is therefore hidden together with the text
            // rather than left on its own.
            stackLayoutLoaction.SetBinding(VisualElement.IsVisibleProperty, new Binding("Appointment.Location", BindingMode.OneWay, (IValueConverter)new StaticResourceExtension { Key = "IsNotNullOrEmptyConverter" }.ProvideValue(new ServiceProvider(new object[]{
                        this,
                        stackLayoutLoaction,
                        panel,
                        this
                    }))));

            var loactionLabel = new Label() { Margin = new Thickness(0, 2, 0, 0)};
            // The font size is set as a local value before the style is assigned. A local value
            // takes precedence over a style setter, so this 10 wins over any font size in
            // WkSymbolLabelStyle.
            loactionLabel.SetValue(Label.FontSizeProperty, new FontSizeConverter().ConvertFromInvariantString("10"));
            loactionLabel.Style = (Style)(new StaticResourceExtension { Key = "WkSymbolLabelStyle" }.ProvideValue(new ServiceProvider(new object[]{
                        loactionLabel,
                        stackLayoutLoaction,
                        panel,
                        this
                    })));
            // A fixed glyph drawn with the symbol style. The same character is used for the
            // location icon span in the formatted variant, so the two variants stay in step.
            loactionLabel.SetValue(Label.TextProperty, "\uEA8B");
            loactionLabel.SetBinding(Label.TextColorProperty, new Binding("Label.Color", BindingMode.OneWay, (IValueConverter)new StaticResourceExtension { Key = "FullDayTextColorConverter" }.ProvideValue(new ServiceProvider(new object[]{
                        this,
                        loactionLabel,
                        stackLayoutLoaction,
                        panel,
                        this
                    }))));
            loactionLabel.VerticalOptions = LayoutOptions.StartAndExpand;

            stackLayoutLoaction.Children.Add(loactionLabel);

            // The left margin of 4 separates the text from the icon in the horizontal stack, whose
            // own spacing is 0.
            var listLocationLabel = new Label() { Margin = new Thickness(4, 0, 0, 0), LineBreakMode = LineBreakMode.CharacterWrap};
            listLocationLabel.Style = (Style)(new StaticResourceExtension { Key = "WkCalendarRegular10BlackStyle" }.ProvideValue(new ServiceProvider(new object[]{
                        listLocationLabel,
                        stackLayoutLoaction,
                        panel,
                        this
                    })));
            listLocationLabel.SetBinding(Label.TextProperty, new Binding("Appointment.Location"));
            listLocationLabel.SetBinding(Label.TextColorProperty, new Binding("Label.Color", BindingMode.OneWay, (IValueConverter)new StaticResourceExtension { Key = "FullDayTextColorConverter" }.ProvideValue(new ServiceProvider(new object[]{
                        this,
                        listLocationLabel,
                        stackLayoutLoaction,
                        panel,
                        this
                    }))));
                    
            stackLayoutLoaction.Children.Add(listLocationLabel);
            panel.Children.Add(stackLayoutLoaction);

            var stackLayout = new StackLayout() { Orientation = StackOrientation.Horizontal, Spacing = 0};
            Grid.SetRow(stackLayout, 2);
            // The caption row uses the same visibility rule as the location row, keyed on
            // Label.Caption instead of the location.
            stackLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("Label.Caption", BindingMode.OneWay, (IValueConverter)new StaticResourceExtension { Key = "IsNotNullOrEmptyConverter" }.ProvideValue(new ServiceProvider(new object[]{
                        this,
                        stackLayout,
                        panel,
                        this
                    }))));

            // Although this label is named time, it holds only the fixed glyph set below. The
            // caption text itself goes in timeLabel.
            var time = new Label() { Margin = new Thickness(0, 2, 0, 0)};
            time.SetValue(Label.FontSizeProperty, new FontSizeConverter().ConvertFromInvariantString("10"));
            time.Style = (Style)(new StaticResourceExtension { Key = "WkSymbolLabelStyle" }.ProvideValue(new ServiceProvider(new object[]{
                        time,
                        stackLayout,
                        panel,
                        this
                    })));
            // This glyph matches the one used for the caption icon span in the formatted variant.
            time.SetValue(Label.TextProperty, "\uEBBC");

            time.SetBinding(Label.TextColorProperty, new Binding("Label.Color", BindingMode.OneWay, (IValueConverter)new StaticResourceExtension { Key = "FullDayTextColorConverter" }.ProvideValue(new ServiceProvider(new object[]{
                        this,
                        time,
                        stackLayout,
                        panel,
                        this
                    }))));
            // This icon is centred vertically, whereas the location icon is aligned to the start.
            time.VerticalOptions = LayoutOptions.CenterAndExpand;
            stackLayout.Children.Add(time);

            var timeLabel = new Label() { Margin = new Thickness(4, 0, 0, 0), LineBreakMode = LineBreakMode.CharacterWrap};
            timeLabel.Style = (Style)(new StaticResourceExtension { Key = "WkCalendarRegular10BlackStyle" }.ProvideValue(new ServiceProvider(new object[]{
                        timeLabel,
                        stackLayout,
                        panel,
                        this
                    })));
            // Label.Caption comes from the context's Label object, not from the appointment.
            timeLabel.SetBinding(Label.TextProperty, new Binding("Label.Caption"));
            timeLabel.SetBinding(Label.TextColorProperty, new Binding("Label.Color", BindingMode.OneWay, (IValueConverter)new StaticResourceExtension { Key = "FullDayTextColorConverter" }.ProvideValue(new ServiceProvider(new object[]{
                        this,
                        timeLabel,
                        stackLayout,
                        panel,
                        this
                    }))));

            stackLayout.Children.Add(timeLabel);
            panel.Children.Add(stackLayout);

            container.Children.Add(panel);

            // The variant for every platform other than Android: one label whose formatted text
            // holds seven spans in order. These are subject, location break, location icon,
            // location text, caption break, caption icon and caption text.
            Grid formattedPanel = new Grid();
            formattedPanel.Padding = new Thickness(8, 1, 6, 0);
            formattedPanel.SetBinding(VisualElement.BackgroundColorProperty, new Binding("Label.Color"));
            // A single star column, so the label takes the grid's full width.
            formattedPanel.ColumnDefinitions = (ColumnDefinitionCollection)new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("*");
            formattedPanel.ColumnSpacing = 0;
            formattedPanel.HorizontalOptions = LayoutOptions.StartAndExpand;
            // This is the exact inverse of the panel's visibility test, so exactly one of the two
            // variants is shown on any platform.
            formattedPanel.IsVisible = Device.RuntimePlatform == Device.Android ? false : true;
            formattedPanel.RowSpacing = 0;
            formattedPanel.VerticalOptions = LayoutOptions.Start;

            FormattedString formattedText = new FormattedString();

            // The spans set the font family and size directly rather than using the styles from
            // the Android variant, so changes to those styles do not reach this variant.
            Span spanSubject = new Span
            {
                FontFamily = "FI-Regular",
                FontSize = 10
            };

            spanSubject.SetBinding(Span.TextProperty, new Binding("Appointment.Subject"));

            spanSubject.SetBinding(Span.TextColorProperty, new Binding("Label.Color", BindingMode.OneWay, (IValueConverter)new StaticResourceExtension { Key = "FullDayTextColorConverter" }.ProvideValue(new ServiceProvider(new object[]{
                        this,
                        spanSubject,
                        formattedText,
                        formattedPanel,
                        this
            }))));

            formattedText.Spans.Add(spanSubject);

            // This span has no text colour binding of its own; it only carries line-break text.
            Span spanLocationBreak = new Span
            {
                FontFamily = "FI-Regular",
                FontSize = 10
            };

            // The MultiBinding hands the converter two values: the current Appointment.Location
            // and a constant string. Whatever the converter returns becomes the span text.
            var valueToBindingLocationBreak = new MultiBinding();

            valueToBindingLocationBreak.Converter = (IMultiValueConverter)new StaticResourceExtension
            {
                Key = "CalendarVisibiliyTextConverter"
            }.ProvideValue(new ServiceProvider(new object[]
            {
                valueToBindingLocationBreak,
                spanLocationBreak,
                formattedText,
                formattedPanel,
                this
            }));

            valueToBindingLocationBreak.Bindings.Add(new Binding("Appointment.Location"));
            // Because " \n " is passed in the source position, this binding does not read from the
            // context. With the path ".", its value is the string itself, so the converter always
            // receives " \n " as its second value.
            valueToBindingLocationBreak.Bindings.Add(new Binding(".", BindingMode.OneWay, null, null, null, " \n "));

            // The converter is resolved before this binding is applied, so the MultiBinding is
            // complete when the span starts listening.
            spanLocationBreak.SetBinding(Span.TextProperty, valueToBindingLocationBreak);

            formattedText.Spans.Add(spanLocationBreak);

            // Icon spans use the ICO-Wk font family, so the glyph supplied through the
            // MultiBinding is drawn from that font.
            Span spanLocationIcon = new Span
            {
                FontFamily = "ICO-Wk",
                FontSize = 10
            };

            spanLocationIcon.SetBinding(Span.TextColorProperty, new Binding("Label.Color", BindingMode.OneWay, (IValueConverter)new StaticResourceExtension { Key = "FullDayTextColorConverter" }.ProvideValue(new ServiceProvider(new object[]{
                        this,
                        spanLocationIcon,
                        formattedText,
                        formattedPanel,
                        this
            }))));

            var valueToBindingLocationIcon = new MultiBinding();

            valueToBindingLocationIcon.Converter = (IMultiValueConverter)new StaticResourceExtension
            {
                Key = "CalendarVisibiliyTextConverter"
            }.ProvideValue(new ServiceProvider(new object[]
            {
                valueToBindingLocationIcon,
                spanLocationIcon,
                formattedText,
                formattedPanel,
                this
            }));

            valueToBindingLocationIcon.Bindings.Add(new Binding("Appointment.Location"));
            // Here the constant second value is the location glyph instead of a line break. The
            // location text and this glyph pass through the same converter.
            valueToBindingLocationIcon.Bindings.Add(new Binding(".", BindingMode.OneWay, null, null, null, "\uEA8B"));

            spanLocationIcon.SetBinding(Span.TextProperty, valueToBindingLocationIcon);

            formattedText.Spans.Add(spanLocationIcon);

            Span spanLocText = new Span
            {
                FontFamily = "FI-Regular",
                FontSize = 10
            };

            // The " {0}" string format puts one space before the location. For example, "Room 4"
            // is shown as " Room 4", which separates it from the icon span before it.
            spanLocText.SetBinding(Span.TextProperty, new Binding("Appointment.Location", BindingMode.OneWay, null, null, " {0}"));

            spanLocText.SetBinding(Span.TextColorProperty, new Binding("Label.Color", BindingMode.OneWay, (IValueConverter)new StaticResourceExtension { Key = "FullDayTextColorConverter" }.ProvideValue(new ServiceProvider(new object[]{
                        this,
                        spanLocText,
                        formattedText,
                        formattedPanel,
                        this
            }))));

            formattedText.Spans.Add(spanLocText);

            // The caption spans repeat the break, icon and text pattern of the location spans,
            // keyed on Label.Caption.
            Span spanCaptionBreak = new Span
            {
                FontFamily = "FI-Regular",
                FontSize = 10
            };

            var valueToBindingCaptionBreak = new MultiBinding();

            valueToBindingCaptionBreak.Converter = (IMultiValueConverter)new StaticResourceExtension
            {
                Key = "CalendarVisibiliyTextConverter"
            }.ProvideValue(new ServiceProvider(new object[]
            {
                valueToBindingCaptionBreak,
                spanCaptionBreak,
                formattedText,
                formattedPanel,
                this
            }));

            // The first input is Label.Caption, so the caption break and icon depend on the
            // caption and not on the location.
            valueToBindingCaptionBreak.Bindings.Add(new Binding("Label.Caption"));
            valueToBindingCaptionBreak.Bindings.Add(new Binding(".", BindingMode.OneWay, null, null, null, " \n "));

            spanCaptionBreak.SetBinding(Span.TextProperty, valueToBindingCaptionBreak);

            formattedText.Spans.Add(spanCaptionBreak);

            Span spanCaptionIcon = new Span
            {
                FontFamily = "ICO-Wk",
                FontSize = 10
            };

            spanCaptionIcon.SetBinding(Span.TextColorProperty, new Binding("Label.Color", BindingMode.OneWay, (IValueConverter)new StaticResourceExtension { Key = "FullDayTextColorConverter" }.ProvideValue(new ServiceProvider(new object[]{
                        this,
                        spanCaptionIcon,
                        formattedText,
                        formattedPanel,
                        this
            }))));

            var valueToBindingCaptionIcon = new MultiBinding();

            valueToBindingCaptionIcon.Converter = (IMultiValueConverter)new StaticResourceExtension
            {
                Key = "CalendarVisibiliyTextConverter"
            }.ProvideValue(new ServiceProvider(new object[]
            {
                valueToBindingCaptionIcon,
                spanCaptionIcon,
                formattedText,
                formattedPanel,
                this
            }));

            valueToBindingCaptionIcon.Bindings.Add(new Binding("Label.Caption"));
            // The second input is the caption glyph, the same character shown by the time label in
            // the Android variant.
            valueToBindingCaptionIcon.Bindings.Add(new Binding(".", BindingMode.OneWay, null, null, null, "\uEBBC"));

            spanCaptionIcon.SetBinding(Span.TextProperty, valueToBindingCaptionIcon);

            formattedText.Spans.Add(spanCaptionIcon);

            Span spanCaptionText = new Span
            {
                FontFamily = "FI-Regular",
                FontSize = 10
            };

            // As with the location, the format adds a leading space, so a caption "Busy" is shown
            // as " Busy".
            spanCaptionText.SetBinding(Span.TextProperty, new Binding("Label.Caption", BindingMode.OneWay, null, null, " {0}"));

            spanCaptionText.SetBinding(Span.TextColorProperty, new Binding("Label.Color", BindingMode.OneWay, (IValueConverter)new StaticResourceExtension { Key = "FullDayTextColorConverter" }.ProvideValue(new ServiceProvider(new object[]{
                        this,
                        spanCaptionText,
                        formattedText,
                        formattedPanel,
                        this
            }))));

            formattedText.Spans.Add(spanCaptionText);

            // FormattedText is assigned here after every span has been added. The label therefore
            // starts with the full span list and its bindings.
            var formattedLabel = new Label() { LineBreakMode = LineBreakMode.CharacterWrap, LineHeight = 0, VerticalOptions = LayoutOptions.StartAndExpand, FormattedText = formattedText };

            formattedPanel.Children.Add(formattedLabel);

            // The formatted grid is added to the container after the panel. Both sit in the
            // container's single cell and only one is visible.
            container.Children.Add(formattedPanel);

            // The coloured container is the only child of the white root.
            root.Children.Add(container);

            // The caller receives the tree as an object and must cast it or place it where a view
            // is expected.
            return root;
        }
    }
}
