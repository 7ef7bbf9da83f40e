/*
 * Builds the court-information section of the case details page in code: a styled StackLayout
 * holding a title label and eleven CaseDetailsInfoCardView cards. Each card has a translated
 * caption, a value style and a Value binding to one field of CaseDetails.CourtCase. The section's
 * BindingContext and the last card's command both come from the element named "this", which is
 * looked up through a name scope and the parentValues ancestors that CreateServiceProvider hands
 * to every markup extension. Visibility is a MultiBinding over the same eleven fields, each turned
 * into a boolean before an Any combiner. parentValues must be set before LoadDataTemplate runs.
 */
namespace TelroVo.Legal.Mobile.ES.Views {
    using TelroVo.Core.Mobile.Abstractions;
    
    
    public partial class CaseDetailsPage : global::TelroVo.Legal.Mobile.Views.CaseDetailsPage {
        private sealed partial class CourtInfoDataTemplate {
            /// <summary>
            /// Ancestor objects for every markup extension in this template, appended after the
            /// direct targets in each service provider. The field must hold an array before
            /// LoadDataTemplate runs, because CreateServiceProvider reads its Length on every call,
            /// and a null array stops the load with a NullReferenceException.
            /// </summary>
            internal object[] parentValues;

            /// <summary>
            /// Each call builds a new, separate tree. All objects are created first, then styles,
            /// bindings and children are set on them in display order, and the root StackLayout is
            /// returned. Nothing is cached between calls, so two loads never share a card, an
            /// extension or a binding.
            /// </summary>
            internal object LoadDataTemplate() {
                // Every style, caption, reference and binding below gets its own extension
                // instance, so setting a Key or Path on one never changes another. The numbers in
                // the variable names do not follow display order; match each variable to its card
                // by the Key or Path assigned later.
                global::Xamarin.Forms.Xaml.ReferenceExtension nameReferenceExtension1 = new global::Xamarin.Forms.Xaml.ReferenceExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingExtension_BindingContext_Source1 = new global::Xamarin.Forms.Xaml.BindingExtension();
                global::Xamarin.Forms.Xaml.StaticResourceExtension StaticResourceExtension1 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.CommunityToolkit.Converters.VariableMultiValueConverter variableMultiValueConverter1 = new global::Xamarin.CommunityToolkit.Converters.VariableMultiValueConverter();
                global::Xamarin.Forms.Xaml.StaticResourceExtension StaticResourceExtension2 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingExtension_Converter_Source1 = new global::Xamarin.Forms.Xaml.BindingExtension();
                global::Xamarin.Forms.Xaml.StaticResourceExtension StaticResourceExtension3 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingExtension_Converter_Source_ = new global::Xamarin.Forms.Xaml.BindingExtension();
                global::Xamarin.Forms.Xaml.StaticResourceExtension StaticResourceExtension4 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingExtension_Converter_Source__ = new global::Xamarin.Forms.Xaml.BindingExtension();
                global::Xamarin.Forms.Xaml.StaticResourceExtension StaticResourceExtension5 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingExtension_Converter_Source___ = new global::Xamarin.Forms.Xaml.BindingExtension();
                global::Xamarin.Forms.Xaml.StaticResourceExtension StaticResourceExtension6 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingExtension_Converter_Source____ = new global::Xamarin.Forms.Xaml.BindingExtension();
                global::Xamarin.Forms.Xaml.StaticResourceExtension StaticResourceExtension7 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingExtension_Converter_Source_____ = new global::Xamarin.Forms.Xaml.BindingExtension();
                global::Xamarin.Forms.Xaml.StaticResourceExtension StaticResourceExtension8 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingExtension_Converter_Source______ = new global::Xamarin.Forms.Xaml.BindingExtension();
                global::Xamarin.Forms.Xaml.StaticResourceExtension StaticResourceExtension9 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingExtension_Converter_Source_______ = new global::Xamarin.Forms.Xaml.BindingExtension();
                global::Xamarin.Forms.Xaml.StaticResourceExtension StaticResourceExtension22 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingExtension_Converter_Source9 = new global::Xamarin.Forms.Xaml.BindingExtension();
                global::Xamarin.Forms.Xaml.StaticResourceExtension StaticResourceExtension23 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingExtension_Converter_Source10 = new global::Xamarin.Forms.Xaml.BindingExtension();
                global::Xamarin.Forms.Xaml.StaticResourceExtension StaticResourceExtension24 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingExtension_Converter_Source11 = new global::Xamarin.Forms.Xaml.BindingExtension();
                // Collects one child binding per court field and passes their converted results to
                // the combiner that is set as its Converter. It is applied to IsVisible only after
                // it is complete.
                global::Xamarin.Forms.MultiBinding multiBinding_StackLayout_IsVisible1 = new global::Xamarin.Forms.MultiBinding();
                global::Xamarin.Forms.Xaml.StaticResourceExtension StaticResourceExtension10 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                // Resolves the title text. Like every TranslateExtension here, it is read once
                // when its ProvideValue runs.
                global::TelroVo.Core.Mobile.Abstractions.Extensions.TranslateExtension translateExtension1 = new global::TelroVo.Core.Mobile.Abstractions.Extensions.TranslateExtension();
                global::Xamarin.Forms.Label label1 = new global::Xamarin.Forms.Label();
                global::TelroVo.Core.Mobile.Abstractions.Extensions.TranslateExtension translateExtension2 = new global::TelroVo.Core.Mobile.Abstractions.Extensions.TranslateExtension();
                global::Xamarin.Forms.Xaml.StaticResourceExtension StaticResourceExtension11 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingExtension_Description_Source1 = new global::Xamarin.Forms.Xaml.BindingExtension();
                // The first of eleven cards. They are created here and filled later in display
                // order: caption, value style, Value binding, then Add to the root. The last card
                // also gets a command binding.
                global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView caseDetailsInfoCardView1 = new global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView();
                global::TelroVo.Core.Mobile.Abstractions.Extensions.TranslateExtension translateExtension3 = new global::TelroVo.Core.Mobile.Abstractions.Extensions.TranslateExtension();
                global::Xamarin.Forms.Xaml.StaticResourceExtension StaticResourceExtension12 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingExtension_Description_Source_1 = new global::Xamarin.Forms.Xaml.BindingExtension();
                global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView caseDetailsInfoCardView2 = new global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView();
                global::TelroVo.Core.Mobile.Abstractions.Extensions.TranslateExtension translateExtension4 = new global::TelroVo.Core.Mobile.Abstractions.Extensions.TranslateExtension();
                global::Xamarin.Forms.Xaml.StaticResourceExtension StaticResourceExtension13 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingExtension_Description_Source_2 = new global::Xamarin.Forms.Xaml.BindingExtension();
                global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView caseDetailsInfoCardView3 = new global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView();
                global::TelroVo.Core.Mobile.Abstractions.Extensions.TranslateExtension translateExtension5 = new global::TelroVo.Core.Mobile.Abstractions.Extensions.TranslateExtension();
                global::Xamarin.Forms.Xaml.StaticResourceExtension StaticResourceExtension14 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingExtension_Description_Source_3 = new global::Xamarin.Forms.Xaml.BindingExtension();
                global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView caseDetailsInfoCardView4 = new global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView();
                global::TelroVo.Core.Mobile.Abstractions.Extensions.TranslateExtension translateExtension6 = new global::TelroVo.Core.Mobile.Abstractions.Extensions.TranslateExtension();
                global::Xamarin.Forms.Xaml.StaticResourceExtension StaticResourceExtension15 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingExtension_Description_Source_4 = new global::Xamarin.Forms.Xaml.BindingExtension();
                global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView caseDetailsInfoCardView5 = new global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView();
                global::TelroVo.Core.Mobile.Abstractions.Extensions.TranslateExtension translateExtension7 = new global::TelroVo.Core.Mobile.Abstractions.Extensions.TranslateExtension();
                global::Xamarin.Forms.Xaml.StaticResourceExtension StaticResourceExtension16 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingExtension_Description_Source_5 = new global::Xamarin.Forms.Xaml.BindingExtension();
                global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView caseDetailsInfoCardView6 = new global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView();
                global::TelroVo.Core.Mobile.Abstractions.Extensions.TranslateExtension translateExtension8 = new global::TelroVo.Core.Mobile.Abstractions.Extensions.TranslateExtension();
                global::Xamarin.Forms.Xaml.StaticResourceExtension StaticResourceExtension17 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingExtension_Description_Source_6 = new global::Xamarin.Forms.Xaml.BindingExtension();
                global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView caseDetailsInfoCardView7 = new global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView();
                global::TelroVo.Core.Mobile.Abstractions.Extensions.TranslateExtension translateExtension9 = new global::TelroVo.Core.Mobile.Abstractions.Extensions.TranslateExtension();
                global::Xamarin.Forms.Xaml.StaticResourceExtension StaticResourceExtension18 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingExtension_Description_Source_7 = new global::Xamarin.Forms.Xaml.BindingExtension();
                global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView caseDetailsInfoCardView8 = new global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView();
                global::TelroVo.Core.Mobile.Abstractions.Extensions.TranslateExtension translateExtension10 = new global::TelroVo.Core.Mobile.Abstractions.Extensions.TranslateExtension();
                global::Xamarin.Forms.Xaml.StaticResourceExtension StaticResourceExtension19 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingExtension_Description_Source_8 = new global::Xamarin.Forms.Xaml.BindingExtension();
                global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView caseDetailsInfoCardView9 = new global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView();
                global::TelroVo.Core.Mobile.Abstractions.Extensions.TranslateExtension translateExtension11 = new global::TelroVo.Core.Mobile.Abstractions.Extensions.TranslateExtension();
                global::Xamarin.Forms.Xaml.StaticResourceExtension StaticResourceExtension20 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingExtension_Description_Source_9 = new global::Xamarin.Forms.Xaml.BindingExtension();
                global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView caseDetailsInfoCardView10 = new global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView();
                global::TelroVo.Core.Mobile.Abstractions.Extensions.TranslateExtension translateExtension12 = new global::TelroVo.Core.Mobile.Abstractions.Extensions.TranslateExtension();
                global::Xamarin.Forms.Xaml.StaticResourceExtension StaticResourceExtension21 = new global::Xamarin.Forms.Xaml.StaticResourceExtension();
                global::Xamarin.Forms.Xaml.ReferenceExtension nameReferenceExtension2 = new global::Xamarin.Forms.Xaml.ReferenceExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingExtension_BindingContext_Source_ = new global::Xamarin.Forms.Xaml.BindingExtension();
                global::Xamarin.Forms.Xaml.BindingExtension bindingExtension_Description_Source_10 = new global::Xamarin.Forms.Xaml.BindingExtension();
                global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView caseDetailsInfoCardView11 = new global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView();
                // The root of the section. It owns the name scope, receives the BindingContext
                // binding and is the outermost target in every service provider call, so every
                // lookup can climb to it.
                global::Xamarin.Forms.StackLayout stackLayout1 = new global::Xamarin.Forms.StackLayout();
                global::Xamarin.Forms.Internals.NameScope nameScope1 = new global::Xamarin.Forms.Internals.NameScope();
                // The scope is attached before any reference or resource is resolved, so the
                // lookups below can search it from the first call.
                global::Xamarin.Forms.Internals.NameScope.SetNameScope(stackLayout1, nameScope1);
                // The name searched for is the literal "this". The element that carries it is not
                // created in this method, so it has to be reachable through nameScope1 or an
                // object in parentValues.
                nameReferenceExtension1.Name = "this";
                // The source is resolved against the name scope and the ancestors passed here, so
                // "this" has to be findable from stackLayout1 or from parentValues. If it cannot
                // be found, the BindingContext binding has no source.
                bindingExtension_BindingContext_Source1.Source = ((object)(nameReferenceExtension1.ProvideValue(this.CreateServiceProvider(typeof(global::Xamarin.Forms.Xaml.BindingExtension).GetProperty("Source"), nameScope1,
                                bindingExtension_BindingContext_Source1,
                                stackLayout1))));
                // The path is read on the referenced element itself, so the section follows that
                // element's BindingContext and is updated when that context is replaced.
                bindingExtension_BindingContext_Source1.Path = "BindingContext";
                // The binding is produced with a null service provider. Its source was fixed
                // above, so no ancestor lookup is needed at this point.
                Xamarin.Forms.BindingBase bindingBase_BindingContext_BindingContext1 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingExtension_BindingContext_Source1).ProvideValue(null);
                // The section's BindingContext is taken from the BindingContext of the element
                // named "this". It does not come from the template's item. Every relative path
                // below (CaseDetails.CourtCase.*) therefore resolves against that context, and
                // must be set before those child bindings are created.
                stackLayout1.SetBinding(global::Xamarin.Forms.View.BindingContextProperty, bindingBase_BindingContext_BindingContext1);
                // The section style comes from the resource key, with stackLayout1 as the target.
                // It is set before any child is added, so it does not depend on them.
                StaticResourceExtension1.Key = "WkDetailsGeneralStackLayoutStyle";
                ((global::Xamarin.Forms.NavigableElement)stackLayout1).Style = (global::Xamarin.Forms.Style)StaticResourceExtension1.ProvideValue(this.CreateServiceProvider(global::Xamarin.Forms.VisualElement.StyleProperty, nameScope1,
                                stackLayout1));
                // With the Any condition, the section is visible as soon as at least one of the
                // bound values converts to true. It hides only when all of them are false.
                variableMultiValueConverter1.ConditionType = global::Xamarin.CommunityToolkit.Helpers.MultiBindingCondition.Any;
                // The multi-binding gets its converter before any child bindings are added. Each
                // child binding below first turns its own value into a boolean with
                // IsNotNullOrEmptyConverter, so this converter only ever combines booleans.
                multiBinding_StackLayout_IsVisible1.Converter = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.IMultiValueConverter>)variableMultiValueConverter1).ProvideValue(this.CreateServiceProvider(typeof(global::Xamarin.Forms.MultiBinding).GetProperty("Converter"), nameScope1,
                                multiBinding_StackLayout_IsVisible1,
                                stackLayout1));
                // Each entry in the visibility list must use the same path as the card that shows
                // that value. If a field is added as a card without an entry here, the whole
                // section stays hidden when that field is the only one with data.
                StaticResourceExtension2.Key = "IsNotNullOrEmptyConverter";
                // Each of the eleven child bindings looks up the same converter key. For the
                // lookup, the ancestor chain is the child binding, the MultiBinding and the root.
                bindingExtension_Converter_Source1.Converter = ((Xamarin.Forms.IValueConverter)(StaticResourceExtension2.ProvideValue(this.CreateServiceProvider(typeof(global::Xamarin.Forms.Xaml.BindingExtension).GetProperty("Converter"), nameScope1,
                                bindingExtension_Converter_Source1,
                                multiBinding_StackLayout_IsVisible1,
                                stackLayout1))));
                // The first of ten visibility inputs. Their order matches the order of the cards
                // added below, which makes any missing path easy to spot.
                bindingExtension_Converter_Source1.Path = "CaseDetails.CourtCase.CourtName";
                // The child binding has a Path but no Source, so it reads its value from the
                // section's BindingContext, the same context the cards use.
                Xamarin.Forms.BindingBase bindingBase_Converter1 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingExtension_Converter_Source1).ProvideValue(null);
                // The adding order sets the order of the values handed to the combiner. With the
                // Any condition, that order does not change the result.
                multiBinding_StackLayout_IsVisible1.Bindings.Add(bindingBase_Converter1);
                StaticResourceExtension3.Key = "IsNotNullOrEmptyConverter";
                bindingExtension_Converter_Source_.Converter = ((Xamarin.Forms.IValueConverter)(StaticResourceExtension3.ProvideValue(this.CreateServiceProvider(typeof(global::Xamarin.Forms.Xaml.BindingExtension).GetProperty("Converter"), nameScope1,
                                bindingExtension_Converter_Source_,
                                multiBinding_StackLayout_IsVisible1,
                                stackLayout1))));
                // Second input, OrdenName, the same path as the second card's Value.
                bindingExtension_Converter_Source_.Path = "CaseDetails.CourtCase.OrdenName";
                Xamarin.Forms.BindingBase bindingBase_Converter_1 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingExtension_Converter_Source_).ProvideValue(null);
                multiBinding_StackLayout_IsVisible1.Bindings.Add(bindingBase_Converter_1);
                StaticResourceExtension4.Key = "IsNotNullOrEmptyConverter";
                bindingExtension_Converter_Source__.Converter = ((Xamarin.Forms.IValueConverter)(StaticResourceExtension4.ProvideValue(this.CreateServiceProvider(typeof(global::Xamarin.Forms.Xaml.BindingExtension).GetProperty("Converter"), nameScope1,
                                bindingExtension_Converter_Source__,
                                multiBinding_StackLayout_IsVisible1,
                                stackLayout1))));
                // Third input, MateriaName, the same path as the third card.
                bindingExtension_Converter_Source__.Path = "CaseDetails.CourtCase.MateriaName";
                Xamarin.Forms.BindingBase bindingBase_Converter__1 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingExtension_Converter_Source__).ProvideValue(null);
                multiBinding_StackLayout_IsVisible1.Bindings.Add(bindingBase_Converter__1);
                StaticResourceExtension5.Key = "IsNotNullOrEmptyConverter";
                bindingExtension_Converter_Source___.Converter = ((Xamarin.Forms.IValueConverter)(StaticResourceExtension5.ProvideValue(this.CreateServiceProvider(typeof(global::Xamarin.Forms.Xaml.BindingExtension).GetProperty("Converter"), nameScope1,
                                bindingExtension_Converter_Source___,
                                multiBinding_StackLayout_IsVisible1,
                                stackLayout1))));
                // Fourth input, TypologyName. The fourth card binds the same path, though its
                // caption key is a separate string that does not follow this name.
                bindingExtension_Converter_Source___.Path = "CaseDetails.CourtCase.TypologyName";
                Xamarin.Forms.BindingBase bindingBase_Converter__1_1 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingExtension_Converter_Source___).ProvideValue(null);
                multiBinding_StackLayout_IsVisible1.Bindings.Add(bindingBase_Converter__1_1);
                StaticResourceExtension6.Key = "IsNotNullOrEmptyConverter";
                bindingExtension_Converter_Source____.Converter = ((Xamarin.Forms.IValueConverter)(StaticResourceExtension6.ProvideValue(this.CreateServiceProvider(typeof(global::Xamarin.Forms.Xaml.BindingExtension).GetProperty("Converter"), nameScope1,
                                bindingExtension_Converter_Source____,
                                multiBinding_StackLayout_IsVisible1,
                                stackLayout1))));
                // Fifth input, TypeOfProceedingName, the fifth card's value.
                bindingExtension_Converter_Source____.Path = "CaseDetails.CourtCase.TypeOfProceedingName";
                Xamarin.Forms.BindingBase bindingBase_Converter__1_2 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingExtension_Converter_Source____).ProvideValue(null);
                multiBinding_StackLayout_IsVisible1.Bindings.Add(bindingBase_Converter__1_2);
                StaticResourceExtension7.Key = "IsNotNullOrEmptyConverter";
                bindingExtension_Converter_Source_____.Converter = ((Xamarin.Forms.IValueConverter)(StaticResourceExtension7.ProvideValue(this.CreateServiceProvider(typeof(global::Xamarin.Forms.Xaml.BindingExtension).GetProperty("Converter"), nameScope1,
                                bindingExtension_Converter_Source_____,
                                multiBinding_StackLayout_IsVisible1,
                                stackLayout1))));
                // Sixth input, NumberOfProceeding, the sixth card's value.
                bindingExtension_Converter_Source_____.Path = "CaseDetails.CourtCase.NumberOfProceeding";
                Xamarin.Forms.BindingBase bindingBase_Converter__1_3 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingExtension_Converter_Source_____).ProvideValue(null);
                multiBinding_StackLayout_IsVisible1.Bindings.Add(bindingBase_Converter__1_3);
                StaticResourceExtension8.Key = "IsNotNullOrEmptyConverter";
                bindingExtension_Converter_Source______.Converter = ((Xamarin.Forms.IValueConverter)(StaticResourceExtension8.ProvideValue(this.CreateServiceProvider(typeof(global::Xamarin.Forms.Xaml.BindingExtension).GetProperty("Converter"), nameScope1,
                                bindingExtension_Converter_Source______,
                                multiBinding_StackLayout_IsVisible1,
                                stackLayout1))));
                // Seventh input, CourtCaseNumber. It is shown by the card captioned NIG further
                // down, so a renamed property must change in both places.
                bindingExtension_Converter_Source______.Path = "CaseDetails.CourtCase.CourtCaseNumber";
                Xamarin.Forms.BindingBase bindingBase_Converter__1_4 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingExtension_Converter_Source______).ProvideValue(null);
                multiBinding_StackLayout_IsVisible1.Bindings.Add(bindingBase_Converter__1_4);
                StaticResourceExtension9.Key = "IsNotNullOrEmptyConverter";
                bindingExtension_Converter_Source_______.Converter = ((Xamarin.Forms.IValueConverter)(StaticResourceExtension9.ProvideValue(this.CreateServiceProvider(typeof(global::Xamarin.Forms.Xaml.BindingExtension).GetProperty("Converter"), nameScope1,
                                bindingExtension_Converter_Source_______,
                                multiBinding_StackLayout_IsVisible1,
                                stackLayout1))));
                // Eighth input, NumberOfAppeal, the eighth card's value.
                bindingExtension_Converter_Source_______.Path = "CaseDetails.CourtCase.NumberOfAppeal";
                Xamarin.Forms.BindingBase bindingBase_Converter__1_5 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingExtension_Converter_Source_______).ProvideValue(null);
                multiBinding_StackLayout_IsVisible1.Bindings.Add(bindingBase_Converter__1_5);
                // The variables numbered 22 and 9 here are out of sequence with those above. They
                // still form the ninth input, so find them by their path, not their number.
                StaticResourceExtension22.Key = "IsNotNullOrEmptyConverter";
                bindingExtension_Converter_Source9.Converter = ((Xamarin.Forms.IValueConverter)(StaticResourceExtension22.ProvideValue(this.CreateServiceProvider(typeof(global::Xamarin.Forms.Xaml.BindingExtension).GetProperty("Converter"), nameScope1,
                                bindingExtension_Converter_Source9,
                                multiBinding_StackLayout_IsVisible1,
                                stackLayout1))));
                // Ninth input, NumberOfExecution, the ninth card's value.
                bindingExtension_Converter_Source9.Path = "CaseDetails.CourtCase.NumberOfExecution";
                Xamarin.Forms.BindingBase bindingBase_Converter__1_6 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingExtension_Converter_Source9).ProvideValue(null);
                multiBinding_StackLayout_IsVisible1.Bindings.Add(bindingBase_Converter__1_6);
                StaticResourceExtension23.Key = "IsNotNullOrEmptyConverter";
                bindingExtension_Converter_Source10.Converter = ((Xamarin.Forms.IValueConverter)(StaticResourceExtension23.ProvideValue(this.CreateServiceProvider(typeof(global::Xamarin.Forms.Xaml.BindingExtension).GetProperty("Converter"), nameScope1,
                                bindingExtension_Converter_Source10,
                                multiBinding_StackLayout_IsVisible1,
                                stackLayout1))));
                // Tenth input, NrPieza, the tenth card's value.
                bindingExtension_Converter_Source10.Path = "CaseDetails.CourtCase.NrPieza";
                Xamarin.Forms.BindingBase bindingBase_Converter__1_7 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingExtension_Converter_Source10).ProvideValue(null);
                multiBinding_StackLayout_IsVisible1.Bindings.Add(bindingBase_Converter__1_7);
                StaticResourceExtension24.Key = "IsNotNullOrEmptyConverter";
                bindingExtension_Converter_Source11.Converter = ((Xamarin.Forms.IValueConverter)(StaticResourceExtension24.ProvideValue(this.CreateServiceProvider(typeof(global::Xamarin.Forms.Xaml.BindingExtension).GetProperty("Converter"), nameScope1,
                                bindingExtension_Converter_Source11,
                                multiBinding_StackLayout_IsVisible1,
                                stackLayout1))));
                // The last visibility input follows OriginReferenceName. That is the same value
                // the origin-case link card displays, so the link counts as content for
                // visibility.
                bindingExtension_Converter_Source11.Path = "CaseDetails.CourtCase.OriginReferenceName";
                Xamarin.Forms.BindingBase bindingBase_Converter__1_8 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingExtension_Converter_Source11).ProvideValue(null);
                // After this Add, the MultiBinding holds eleven inputs, one for each card; the
                // title has none. Example: if only NrPieza holds text, ten inputs convert to false
                // and one to true, so Any yields true and the section shows. With all eleven
                // empty, it hides.
                multiBinding_StackLayout_IsVisible1.Bindings.Add(bindingBase_Converter__1_8);
                // IsVisible is bound only after all ten child bindings have been added to the
                // MultiBinding. Bindings added after SetBinding would not be part of the applied
                // MultiBinding.
                stackLayout1.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, multiBinding_StackLayout_IsVisible1);
                // The title label takes its own text style. It has no binding, so it stays as set
                // at load.
                StaticResourceExtension10.Key = "WkDetailsGeneralTitleMedium16BlackStyle";
                ((global::Xamarin.Forms.NavigableElement)label1).Style = (global::Xamarin.Forms.Style)StaticResourceExtension10.ProvideValue(this.CreateServiceProvider(global::Xamarin.Forms.VisualElement.StyleProperty, nameScope1,
                                label1,
                                stackLayout1));
                // The section title comes from a translation key. It is resolved once at load
                // through TranslateExtension, not through a binding.
                translateExtension1.Text = "CaseDetail.CourtInfo";
                label1.Text = ((string)(((global::Xamarin.Forms.Xaml.IMarkupExtension)translateExtension1).ProvideValue(this.CreateServiceProvider(global::Xamarin.Forms.Label.TextProperty, nameScope1,
                                label1,
                                stackLayout1))));
                ((global::Xamarin.Forms.Layout<global::Xamarin.Forms.View>)stackLayout1).Children.Add(label1);
                // The title was added before any card, so it stays first in the section. Each card
                // after it repeats the same steps in the same order, which keeps the display order
                // equal to the order of the code.
                translateExtension2.Text = "CaseDetail.CourtCase.CourtName";
                // The caption is resolved once through TranslateExtension with the card as the
                // target. It is assigned as a plain string, so it does not follow later changes.
                caseDetailsInfoCardView1.Description = ((string)(((global::Xamarin.Forms.Xaml.IMarkupExtension)translateExtension2).ProvideValue(this.CreateServiceProvider(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.DescriptionProperty, nameScope1,
                                caseDetailsInfoCardView1,
                                stackLayout1))));
                // ShowLine is turned off only on the first card, right under the title. None of
                // the other cards set it, so they keep the control's default.
                caseDetailsInfoCardView1.SetValue(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.ShowLineProperty, false);
                // Every value card except the last uses this same style key, each through its own
                // extension instance.
                StaticResourceExtension11.Key = "WkDetailsGeneralValueRegular14BlackStyle";
                caseDetailsInfoCardView1.StyleValueLabel = ((global::Xamarin.Forms.Style)(StaticResourceExtension11.ProvideValue(this.CreateServiceProvider(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.StyleValueLabelProperty, nameScope1,
                                caseDetailsInfoCardView1,
                                stackLayout1))));
                // No Source is set, so Value follows the section's BindingContext. The path
                // matches the first visibility input.
                bindingExtension_Description_Source1.Path = "CaseDetails.CourtCase.CourtName";
                Xamarin.Forms.BindingBase bindingBase_Value1 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingExtension_Description_Source1).ProvideValue(null);
                // Description and StyleValueLabel are plain values on this card; Value is its only
                // bound property, and it is set after them.
                caseDetailsInfoCardView1.SetBinding(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.ValueProperty, bindingBase_Value1);
                ((global::Xamarin.Forms.Layout<global::Xamarin.Forms.View>)stackLayout1).Children.Add(caseDetailsInfoCardView1);
                // The caption key ends in Orden, while the bound property is OrdenName. The two
                // are separate strings, so renaming one does not change the other.
                translateExtension3.Text = "CaseDetail.CourtCase.Orden";
                caseDetailsInfoCardView2.Description = ((string)(((global::Xamarin.Forms.Xaml.IMarkupExtension)translateExtension3).ProvideValue(this.CreateServiceProvider(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.DescriptionProperty, nameScope1,
                                caseDetailsInfoCardView2,
                                stackLayout1))));
                StaticResourceExtension12.Key = "WkDetailsGeneralValueRegular14BlackStyle";
                caseDetailsInfoCardView2.StyleValueLabel = ((global::Xamarin.Forms.Style)(StaticResourceExtension12.ProvideValue(this.CreateServiceProvider(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.StyleValueLabelProperty, nameScope1,
                                caseDetailsInfoCardView2,
                                stackLayout1))));
                // Same path as the second visibility input.
                bindingExtension_Description_Source_1.Path = "CaseDetails.CourtCase.OrdenName";
                Xamarin.Forms.BindingBase bindingBase_Value_1 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingExtension_Description_Source_1).ProvideValue(null);
                caseDetailsInfoCardView2.SetBinding(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.ValueProperty, bindingBase_Value_1);
                ((global::Xamarin.Forms.Layout<global::Xamarin.Forms.View>)stackLayout1).Children.Add(caseDetailsInfoCardView2);
                // Caption key Materia, value MateriaName.
                translateExtension4.Text = "CaseDetail.CourtCase.Materia";
                caseDetailsInfoCardView3.Description = ((string)(((global::Xamarin.Forms.Xaml.IMarkupExtension)translateExtension4).ProvideValue(this.CreateServiceProvider(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.DescriptionProperty, nameScope1,
                                caseDetailsInfoCardView3,
                                stackLayout1))));
                StaticResourceExtension13.Key = "WkDetailsGeneralValueRegular14BlackStyle";
                caseDetailsInfoCardView3.StyleValueLabel = ((global::Xamarin.Forms.Style)(StaticResourceExtension13.ProvideValue(this.CreateServiceProvider(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.StyleValueLabelProperty, nameScope1,
                                caseDetailsInfoCardView3,
                                stackLayout1))));
                // Matches the third visibility input.
                bindingExtension_Description_Source_2.Path = "CaseDetails.CourtCase.MateriaName";
                Xamarin.Forms.BindingBase bindingBase_Value_2 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingExtension_Description_Source_2).ProvideValue(null);
                caseDetailsInfoCardView3.SetBinding(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.ValueProperty, bindingBase_Value_2);
                ((global::Xamarin.Forms.Layout<global::Xamarin.Forms.View>)stackLayout1).Children.Add(caseDetailsInfoCardView3);
                // The caption key reads Tipology, while the value path reads TypologyName. Each
                // name has to stay as its own source defines it.
                translateExtension5.Text = "CaseDetail.CourtCase.Tipology";
                caseDetailsInfoCardView4.Description = ((string)(((global::Xamarin.Forms.Xaml.IMarkupExtension)translateExtension5).ProvideValue(this.CreateServiceProvider(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.DescriptionProperty, nameScope1,
                                caseDetailsInfoCardView4,
                                stackLayout1))));
                StaticResourceExtension14.Key = "WkDetailsGeneralValueRegular14BlackStyle";
                caseDetailsInfoCardView4.StyleValueLabel = ((global::Xamarin.Forms.Style)(StaticResourceExtension14.ProvideValue(this.CreateServiceProvider(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.StyleValueLabelProperty, nameScope1,
                                caseDetailsInfoCardView4,
                                stackLayout1))));
                // Matches the fourth visibility input.
                bindingExtension_Description_Source_3.Path = "CaseDetails.CourtCase.TypologyName";
                Xamarin.Forms.BindingBase bindingBase_Value_3 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingExtension_Description_Source_3).ProvideValue(null);
                caseDetailsInfoCardView4.SetBinding(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.ValueProperty, bindingBase_Value_3);
                ((global::Xamarin.Forms.Layout<global::Xamarin.Forms.View>)stackLayout1).Children.Add(caseDetailsInfoCardView4);
                // Here the caption key and the value path end in the same name,
                // TypeOfProceedingName.
                translateExtension6.Text = "CaseDetail.CourtCase.TypeOfProceedingName";
                caseDetailsInfoCardView5.Description = ((string)(((global::Xamarin.Forms.Xaml.IMarkupExtension)translateExtension6).ProvideValue(this.CreateServiceProvider(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.DescriptionProperty, nameScope1,
                                caseDetailsInfoCardView5,
                                stackLayout1))));
                StaticResourceExtension15.Key = "WkDetailsGeneralValueRegular14BlackStyle";
                caseDetailsInfoCardView5.StyleValueLabel = ((global::Xamarin.Forms.Style)(StaticResourceExtension15.ProvideValue(this.CreateServiceProvider(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.StyleValueLabelProperty, nameScope1,
                                caseDetailsInfoCardView5,
                                stackLayout1))));
                // Matches the fifth visibility input.
                bindingExtension_Description_Source_4.Path = "CaseDetails.CourtCase.TypeOfProceedingName";
                Xamarin.Forms.BindingBase bindingBase_Value_4 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingExtension_Description_Source_4).ProvideValue(null);
                caseDetailsInfoCardView5.SetBinding(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.ValueProperty, bindingBase_Value_4);
                ((global::Xamarin.Forms.Layout<global::Xamarin.Forms.View>)stackLayout1).Children.Add(caseDetailsInfoCardView5);
                // Sixth card: the caption key and the path both end in NumberOfProceeding.
                translateExtension7.Text = "CaseDetail.CourtCase.NumberOfProceeding";
                caseDetailsInfoCardView6.Description = ((string)(((global::Xamarin.Forms.Xaml.IMarkupExtension)translateExtension7).ProvideValue(this.CreateServiceProvider(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.DescriptionProperty, nameScope1,
                                caseDetailsInfoCardView6,
                                stackLayout1))));
                StaticResourceExtension16.Key = "WkDetailsGeneralValueRegular14BlackStyle";
                caseDetailsInfoCardView6.StyleValueLabel = ((global::Xamarin.Forms.Style)(StaticResourceExtension16.ProvideValue(this.CreateServiceProvider(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.StyleValueLabelProperty, nameScope1,
                                caseDetailsInfoCardView6,
                                stackLayout1))));
                // Matches the sixth visibility input.
                bindingExtension_Description_Source_5.Path = "CaseDetails.CourtCase.NumberOfProceeding";
                Xamarin.Forms.BindingBase bindingBase_Value_5 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingExtension_Description_Source_5).ProvideValue(null);
                caseDetailsInfoCardView6.SetBinding(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.ValueProperty, bindingBase_Value_5);
                ((global::Xamarin.Forms.Layout<global::Xamarin.Forms.View>)stackLayout1).Children.Add(caseDetailsInfoCardView6);
                // The "NIG" label is bound to CourtCaseNumber. The label key and the property name
                // differ, so keep the two together when renaming either one.
                translateExtension8.Text = "CaseDetail.CourtCase.NIG";
                caseDetailsInfoCardView7.Description = ((string)(((global::Xamarin.Forms.Xaml.IMarkupExtension)translateExtension8).ProvideValue(this.CreateServiceProvider(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.DescriptionProperty, nameScope1,
                                caseDetailsInfoCardView7,
                                stackLayout1))));
                StaticResourceExtension17.Key = "WkDetailsGeneralValueRegular14BlackStyle";
                caseDetailsInfoCardView7.StyleValueLabel = ((global::Xamarin.Forms.Style)(StaticResourceExtension17.ProvideValue(this.CreateServiceProvider(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.StyleValueLabelProperty, nameScope1,
                                caseDetailsInfoCardView7,
                                stackLayout1))));
                // Matches the seventh visibility input, CourtCaseNumber.
                bindingExtension_Description_Source_6.Path = "CaseDetails.CourtCase.CourtCaseNumber";
                Xamarin.Forms.BindingBase bindingBase_Value_6 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingExtension_Description_Source_6).ProvideValue(null);
                caseDetailsInfoCardView7.SetBinding(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.ValueProperty, bindingBase_Value_6);
                ((global::Xamarin.Forms.Layout<global::Xamarin.Forms.View>)stackLayout1).Children.Add(caseDetailsInfoCardView7);
                // Eighth card, NumberOfAppeal, with the same caption key and path ending.
                translateExtension9.Text = "CaseDetail.CourtCase.NumberOfAppeal";
                caseDetailsInfoCardView8.Description = ((string)(((global::Xamarin.Forms.Xaml.IMarkupExtension)translateExtension9).ProvideValue(this.CreateServiceProvider(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.DescriptionProperty, nameScope1,
                                caseDetailsInfoCardView8,
                                stackLayout1))));
                StaticResourceExtension18.Key = "WkDetailsGeneralValueRegular14BlackStyle";
                caseDetailsInfoCardView8.StyleValueLabel = ((global::Xamarin.Forms.Style)(StaticResourceExtension18.ProvideValue(this.CreateServiceProvider(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.StyleValueLabelProperty, nameScope1,
                                caseDetailsInfoCardView8,
                                stackLayout1))));
                // Matches the eighth visibility input.
                bindingExtension_Description_Source_7.Path = "CaseDetails.CourtCase.NumberOfAppeal";
                Xamarin.Forms.BindingBase bindingBase_Value_7 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingExtension_Description_Source_7).ProvideValue(null);
                caseDetailsInfoCardView8.SetBinding(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.ValueProperty, bindingBase_Value_7);
                ((global::Xamarin.Forms.Layout<global::Xamarin.Forms.View>)stackLayout1).Children.Add(caseDetailsInfoCardView8);
                // Ninth card, NumberOfExecution.
                translateExtension10.Text = "CaseDetail.CourtCase.NumberOfExecution";
                caseDetailsInfoCardView9.Description = ((string)(((global::Xamarin.Forms.Xaml.IMarkupExtension)translateExtension10).ProvideValue(this.CreateServiceProvider(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.DescriptionProperty, nameScope1,
                                caseDetailsInfoCardView9,
                                stackLayout1))));
                StaticResourceExtension19.Key = "WkDetailsGeneralValueRegular14BlackStyle";
                caseDetailsInfoCardView9.StyleValueLabel = ((global::Xamarin.Forms.Style)(StaticResourceExtension19.ProvideValue(this.CreateServiceProvider(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.StyleValueLabelProperty, nameScope1,
                                caseDetailsInfoCardView9,
                                stackLayout1))));
                // Matches the ninth visibility input.
                bindingExtension_Description_Source_8.Path = "CaseDetails.CourtCase.NumberOfExecution";
                Xamarin.Forms.BindingBase bindingBase_Value_8 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingExtension_Description_Source_8).ProvideValue(null);
                caseDetailsInfoCardView9.SetBinding(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.ValueProperty, bindingBase_Value_8);
                ((global::Xamarin.Forms.Layout<global::Xamarin.Forms.View>)stackLayout1).Children.Add(caseDetailsInfoCardView9);
                // Tenth card, NrPieza. It is the last card with the regular value style.
                translateExtension11.Text = "CaseDetail.CourtCase.NrPieza";
                caseDetailsInfoCardView10.Description = ((string)(((global::Xamarin.Forms.Xaml.IMarkupExtension)translateExtension11).ProvideValue(this.CreateServiceProvider(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.DescriptionProperty, nameScope1,
                                caseDetailsInfoCardView10,
                                stackLayout1))));
                StaticResourceExtension20.Key = "WkDetailsGeneralValueRegular14BlackStyle";
                caseDetailsInfoCardView10.StyleValueLabel = ((global::Xamarin.Forms.Style)(StaticResourceExtension20.ProvideValue(this.CreateServiceProvider(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.StyleValueLabelProperty, nameScope1,
                                caseDetailsInfoCardView10,
                                stackLayout1))));
                // Matches the tenth visibility input.
                bindingExtension_Description_Source_9.Path = "CaseDetails.CourtCase.NrPieza";
                Xamarin.Forms.BindingBase bindingBase_Value1_1 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingExtension_Description_Source_9).ProvideValue(null);
                caseDetailsInfoCardView10.SetBinding(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.ValueProperty, bindingBase_Value1_1);
                ((global::Xamarin.Forms.Layout<global::Xamarin.Forms.View>)stackLayout1).Children.Add(caseDetailsInfoCardView10);
                // The caption key says OriginCaseName, while the value comes from
                // OriginReferenceName.
                translateExtension12.Text = "CaseDetail.CourtCase.OriginCaseName";
                caseDetailsInfoCardView11.Description = ((string)(((global::Xamarin.Forms.Xaml.IMarkupExtension)translateExtension12).ProvideValue(this.CreateServiceProvider(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.DescriptionProperty, nameScope1,
                                caseDetailsInfoCardView11,
                                stackLayout1))));
                // The origin-case card is the only one styled with the link style. All other value
                // cards use WkDetailsGeneralValueRegular14BlackStyle.
                StaticResourceExtension21.Key = "WkDetailsLinkRegular14BlackStyle";
                caseDetailsInfoCardView11.StyleValueLabel = ((global::Xamarin.Forms.Style)(StaticResourceExtension21.ProvideValue(this.CreateServiceProvider(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.StyleValueLabelProperty, nameScope1,
                                caseDetailsInfoCardView11,
                                stackLayout1))));
                // A second "this" reference is needed because the command lives on the page's
                // BindingContext, not under CaseDetails. Here the path includes BindingContext
                // explicitly, since the source is the referenced element itself.
                nameReferenceExtension2.Name = "this";
                // Here the card is the innermost target and the root is next, so the reference
                // lookup starts at the card.
                bindingExtension_BindingContext_Source_.Source = ((object)(nameReferenceExtension2.ProvideValue(this.CreateServiceProvider(typeof(global::Xamarin.Forms.Xaml.BindingExtension).GetProperty("Source"), nameScope1,
                                bindingExtension_BindingContext_Source_,
                                caseDetailsInfoCardView11,
                                stackLayout1))));
                // If the referenced element's context has no property of this name, the binding
                // finds nothing and the card's ValueCommand keeps its default.
                bindingExtension_BindingContext_Source_.Path = "BindingContext.GotoOriginCaseCommand";
                // Produced with a null provider, like the section's BindingContext binding,
                // because the Source is already set.
                Xamarin.Forms.BindingBase bindingBase_BindingContext__1 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingExtension_BindingContext_Source_).ProvideValue(null);
                // The command goes to ValueCommandProperty. The behaviour when the value is tapped
                // depends on how CaseDetailsInfoCardView uses it.
                caseDetailsInfoCardView11.SetBinding(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.ValueCommandProperty, bindingBase_BindingContext__1);
                // Value stays bound through the section's inherited BindingContext, the same as
                // the other cards. Only the command uses the explicit "this" source.
                bindingExtension_Description_Source_10.Path = "CaseDetails.CourtCase.OriginReferenceName";
                // Matches the eleventh visibility input, so a case whose only court data is an
                // origin reference still shows the section.
                Xamarin.Forms.BindingBase bindingBase_Value_9 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)bindingExtension_Description_Source_10).ProvideValue(null);
                // Both of this card's bindings are set before it is added to the root, like the
                // Value bindings of the other cards.
                caseDetailsInfoCardView11.SetBinding(global::TelroVo.Legal.Mobile.Controls.CaseDetailsInfoCardView.ValueProperty, bindingBase_Value_9);
                ((global::Xamarin.Forms.Layout<global::Xamarin.Forms.View>)stackLayout1).Children.Add(caseDetailsInfoCardView11);
                // The root StackLayout carries the NameScope set at the start. Every reference
                // lookup above used nameScope1, so the scope and this root stay paired.
                return stackLayout1;
            }

            /// <summary>
            /// Builds the service provider that every markup extension in this template receives.
            /// The ancestor chain is the given targets, innermost first, followed by parentValues.
            /// For example, two targets and three parent values give a five-element array, with the
            /// targets at indices 0–1 and the parents at 2–4. Order matters here, because consumers
            /// of IProvideValueTarget read the nearest object first.
            /// </summary>
            private global::System.IServiceProvider CreateServiceProvider(object targetProperty, global::Xamarin.Forms.Internals.INameScope nameScope, params object[] targets) {
                // Sized for the direct targets plus every parent. An empty parentValues array
                // leaves only the targets.
                object[] objectAndParents = new object[targets.Length + parentValues.Length];
                // Targets go first, in the order they were passed, so the object being set is
                // always at index 0.
                global::System.Array.Copy(targets, 0, objectAndParents, 0, targets.Length);
                // Parents follow in their stored order, after the last target.
                global::System.Array.Copy(parentValues, 0, objectAndParents, targets.Length, parentValues.Length);
                // targetProperty is either a BindableProperty, for properties on elements, or a
                // PropertyInfo, for properties on binding and MultiBinding objects; this file
                // passes both forms.
                global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider valueTargetProvider = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(objectAndParents, targetProperty, nameScope);
                // A fresh provider for each call, so no extension sees the targets of another.
                global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider serviceProvider = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
                // An extension that asks for the target object gets the first array element and
                // can walk the rest as parents.
                serviceProvider.Add(typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget), valueTargetProvider);
                // The same provider also answers IReferenceProvider. Without that registration,
                // the "this" reference extensions could not resolve names through the ancestor
                // chain and scope.
                serviceProvider.Add(typeof(global::Xamarin.Forms.Xaml.IReferenceProvider), valueTargetProvider);
                return serviceProvider;
            }
        }
    }
}
