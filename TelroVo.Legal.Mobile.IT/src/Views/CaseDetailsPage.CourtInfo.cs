/*
 * Builds, in code, the court-information section of a case details page as a vertical stack of
 * labelled value cards. LoadDataTemplate creates the layout and binds it to the BindingContext of
 * the last entry in parentValues. It hides the whole section unless at least one of eight court
 * fields has a value, then adds a translated title and one card per field. CreateCard, GetResource
 * and Translate are shared helpers for the cards' text, styles and bindings. parentValues must be
 * set and non-empty before LoadDataTemplate runs.
 */
using System;
using System.Collections.Generic;
using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using TelroVo.Legal.Mobile.Controls;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.IT.Views
{
    public partial class CaseDetailsPage : TelroVo.Legal.Mobile.Views.CaseDetailsPage
    {
        private sealed partial class CourtInfoTemplate
        {
            /// <summary>
            /// Ancestors whose resource dictionaries GetResource searches in array order; the last
            /// entry also serves as the binding root.
            /// </summary>
            internal object[] parentValues;

            /// <summary>
            /// One value-label style shared by every card built through CreateCard.
            /// </summary>
            private const string ValueLabelStyleKey = "WkDetailsGeneralValueRegular14BlackStyle";

            internal object LoadDataTemplate()
            {
                // An empty array makes this index -1 and throws before any view is built.
                var root = parentValues[parentValues.Length - 1];

                var layout = new StackLayout();
                // Binding to the root's BindingContext property, rather than copying it, keeps the
                // section in step when the root's context is replaced.
                layout.SetBinding(BindableObject.BindingContextProperty, new Binding("BindingContext", source: root));
                layout.Style = (Style)GetResource("WkDetailsGeneralStackLayoutStyle");

                var isNotNullOrEmpty = (IValueConverter)GetResource("IsNotNullOrEmptyConverter");
                // With ConditionType Any the result is true when at least one input is true, so if
                // only TrialStatus is non-empty the section still shows.
                var visibility = new MultiBinding
                {
                    Converter = new VariableMultiValueConverter { ConditionType = MultiBindingCondition.Any }
                };
                // Each path is first turned into a boolean by the shared converter, so the
                // multi-converter only combines booleans.
                visibility.Bindings.Add(new Binding("CaseDetails.CourtCase.CourtName", converter: isNotNullOrEmpty));
                visibility.Bindings.Add(new Binding("CaseDetails.CourtCase.CourtCaseNumber", converter: isNotNullOrEmpty));
                visibility.Bindings.Add(new Binding("CaseDetails.CourtCase.InstructorJudge", converter: isNotNullOrEmpty));
                visibility.Bindings.Add(new Binding("CaseDetails.CourtCase.CourtSection", converter: isNotNullOrEmpty));
                visibility.Bindings.Add(new Binding("CaseDetails.CourtCase.CaseConstitution", converter: isNotNullOrEmpty));
                visibility.Bindings.Add(new Binding("CaseDetails.CourtCase.CourtInstance", converter: isNotNullOrEmpty));
                visibility.Bindings.Add(new Binding("CaseDetails.CourtCase.OriginatingProcess", converter: isNotNullOrEmpty));
                visibility.Bindings.Add(new Binding("CaseDetails.CourtCase.TrialStatus", converter: isNotNullOrEmpty));
                layout.SetBinding(VisualElement.IsVisibleProperty, visibility);

                var title = new Label();
                // The title's visibility comes from ShowTitleGeneral alone, separate from the
                // section's own visibility rule.
                title.SetBinding(VisualElement.IsVisibleProperty, "ShowTitleGeneral");
                title.Style = (Style)GetResource("WkDetailsGeneralTitleMedium16BlackStyle");
                title.Text = Translate("CaseDetail.CourtInfo");
                layout.Children.Add(title);

                var courtName = CreateCard("CaseDetail.CourtCase.CourtName", "CaseDetails.CourtCase.CourtName");
                // Only this first card sets ShowLine to false; the other cards keep the control's
                // default.
                courtName.SetValue(CaseDetailsInfoCardView.ShowLineProperty, false);
                layout.Children.Add(courtName);

                var caseNumber = CreateCard("CaseDetail.CourtCase.RGNumber", "CaseDetails.CourtCase.CourtCaseNumber");
                // The icon shows only when CaseDetails.IsCourtCase is true.
                caseNumber.SetBinding(CaseDetailsInfoCardView.IsIconVisibleProperty, "CaseDetails.IsCourtCase");
                caseNumber.StyleValueIcon = (Style)GetResource("CaseCourtIconStyle");
                layout.Children.Add(caseNumber);

                layout.Children.Add(CreateCard("CaseDetail.CourtCase.Judge", "CaseDetails.CourtCase.InstructorJudge"));
                layout.Children.Add(CreateCard("CaseDetail.CourtCase.Section", "CaseDetails.CourtCase.CourtSection"));
                layout.Children.Add(CreateCard("CaseDetail.CourtCase.Constitution", "CaseDetails.CourtCase.CaseConstitution"));
                layout.Children.Add(CreateCard("CaseDetail.CourtCase.CourtInstance", "CaseDetails.CourtCase.CourtInstance"));
                layout.Children.Add(CreateCard("CaseDetail.CourtCase.OriginatingProcess", "CaseDetails.CourtCase.OriginatingProcess"));
                // The order of these Add calls is the top-to-bottom display order.
                layout.Children.Add(CreateCard("CaseDetail.CourtCase.TrialStatus", "CaseDetails.CourtCase.TrialStatus"));

                return layout;
            }

            /// <summary>
            /// The value path is relative, so it resolves against the BindingContext the card
            /// inherits once it is added to the layout.
            /// </summary>
            private CaseDetailsInfoCardView CreateCard(string descriptionKey, string valuePath)
            {
                var card = new CaseDetailsInfoCardView();
                card.Description = Translate(descriptionKey);
                card.StyleValueLabel = (Style)GetResource(ValueLabelStyleKey);
                card.SetBinding(CaseDetailsInfoCardView.ValueProperty, valuePath);
                return card;
            }

            private object GetResource(string key)
            {
                foreach (var parent in parentValues)
                {
                    // Entries that are not VisualElements are skipped, and the first dictionary
                    // containing the key wins.
                    if (parent is VisualElement element && element.Resources.TryGetValue(key, out object value))
                        return value;
                }

                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out object appValue))
                    return appValue;

                // A missing key stops the whole template load, because every style and converter
                // lookup goes through this method.
                throw new KeyNotFoundException(key);
            }

            private static string Translate(string key)
            {
                // ProvideValue is called with a null service provider, and its result is cast
                // directly to string.
                return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
            }
        }
    }
}
