/*
 * Builds the app's list, form editor, combo box and alert controls headless and checks the
 * behaviour their pages rely on. Headless walks a control's view tree, realises collection items,
 * scrolls, taps and loads more. With it, a test can read rendered labels and fire a control's own
 * handlers without a device. Each test starts the test app first. The combo box test also reads
 * the shell that Start returns, to see which page navigation opened.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Toolkit.Mvvm.Input;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Controls.Forms;
using TelroVo.Core.Mobile.Abstractions.Models.Common;
using TelroVo.Core.Mobile.Abstractions.Navigation;
using TelroVo.Core.Mobile.Abstractions.Validation;
using TelroVo.Core.Mobile.Abstractions.Validation.Rules;
using TelroVo.Legal.Mobile.Controls;
using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.Models.NavigationParameters;
using TelroVo.Legal.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace TelroVo.Tests
{
    [Collection(AppCollection.Name)]
    public class ControlTests
    {
        /// <summary>
        /// Ids start at 1, so the titles run from "Case 1" to "Case count".
        /// </summary>
        private static ObservableCollection<Case> Cases(int count)
            => new ObservableCollection<Case>(Enumerable.Range(1, count).Select(id => new Case { Id = id, Title = "Case " + id }));

        /// <summary>
        /// Each item is a Label bound to Case.Title, so the rendered titles can be read back as
        /// text.
        /// </summary>
        private static DataTemplate TitleTemplate()
            => new DataTemplate(() => { var label = new Label(); label.SetBinding(Label.TextProperty, nameof(Case.Title)); return label; });

        [Fact]
        public async Task ListsShowOneViewPerItemAndAskForMoreAtTheThreshold()
        {
            TestApp.Start();
            var loads = 0;
            var list = new WKListView
            {
                ItemsSource = Cases(3),
                ItemTemplate = TitleTemplate(),
                RemainingItemsThreshold = 5,
                RemainingItemsThresholdReachedCommand = new AsyncRelayCommand(() => { loads++; return Task.CompletedTask; }),
            };
            // WKListView hosts a CollectionView, and items are realised and scrolled through that
            // inner view.
            var collection = Headless.Descendants(list).OfType<CollectionView>().First();

            Assert.Equal(new[] { "Case 1", "Case 2", "Case 3" }, Headless.RealizeItems(collection).Cast<Label>().Select(label => label.Text));

            Headless.ScrollToEnd(collection);
            // The command runs asynchronously, so the test waits briefly before counting loads.
            await Task.Delay(50);
            Assert.Equal(1, loads);

            // The second list gets its item template only through a style aimed at the inner list
            // view. Its load-more must raise the same shared counter from 1 to 2.
            var itemStyle = new Style(typeof(Syncfusion.ListView.XForms.SfListView)) { Setters = { new Setter { Property = Syncfusion.ListView.XForms.SfListView.ItemTemplateProperty, Value = TitleTemplate() } } };
            var sfList = new WKSfListView { ItemsSource = Cases(2), CustomStyle = itemStyle, RemainingItemsThreshold = 5, RemainingItemsThresholdReachedCommand = new AsyncRelayCommand(() => { loads++; return Task.CompletedTask; }) };
            // Other labels in the tree are filtered out, so only the item titles are compared.
            Assert.Equal(new[] { "Case 1", "Case 2" }, Headless.Descendants(sfList).OfType<Label>().Select(label => label.Text).Where(text => text?.StartsWith("Case") == true));
            Headless.Descendants(sfList).OfType<Syncfusion.ListView.XForms.SfListView>().Single().LoadMore();
            await Task.Delay(50);
            Assert.Equal(2, loads);
        }

        private sealed class Form
        {
            public string Subject { get; set; }
        }

        [Fact]
        public void FormEditorShowsTheValidationErrorOfItsField()
        {
            TestApp.Start();
            var form = new Form();
            // The property reads and writes Subject through the expression, so text typed in the
            // editor reaches the form object.
            var subject = new ValidatableProperty<Form, string>(form, () => form.Subject);
            subject.AddValidationRule(new IsNotNullOrEmptyRule<string>());
            var editor = new FormItemTextEdit { DataField = subject };
            var textEdit = Headless.Descendants(editor).OfType<DevExpress.XamarinForms.Editors.TextEdit>().Single();

            subject.Validate();
            Assert.True(textEdit.HasError);
            // The editor shows the rule's localisation key with its placeholder, as the test app
            // renders it.
            Assert.Equal("General.MandatoryField {0}", textEdit.ErrorText);

            // Setting the editor's text and validating again writes the value into the form and
            // clears the error.
            textEdit.Text = "Hearing";
            subject.Validate();
            Assert.Equal("Hearing", form.Subject);
            Assert.False(textEdit.HasError);
        }

        /// <summary>
        /// A blank page registered for both selector routes, so navigation has a page to open.
        /// </summary>
        public class SelectorPage : ContentPage
        {
        }

        [Fact]
        public async Task ComboBoxesOpenTheirSelectorWithTheCurrentSelection()
        {
            var shell = TestApp.Start();
            var navigation = ServiceHost.Services.Resolve<NavigationService>();
            foreach (var route in new[] { "CaseSelector", "OfficeMemberSelector" })
            {
                // Unregistering before registering replaces any page already registered for the
                // route.
                Routing.UnRegisterRoute(route);
                Routing.RegisterRoute(route, typeof(SelectorPage));
            }
            navigation.Configure("CaseSelector", typeof(CaseSelectorViewModel));
            navigation.Configure("OfficeMemberSelector", typeof(OfficeMemberSelectorViewModel));
            var selected = new Case { Id = 7 };

            var caseBox = new CaseComboBox { IdSelector = "TaskForm_Case", Value = new GenericComboBoxSelection<Case> { Selected = selected } };
            await caseBox.OpenSearchPageCommand.ExecuteAsync(null);

            // The navigation parameters are read back by the selector's view model type. They
            // carry the box's IdSelector and the current selection by reference.
            var caseParameter = Assert.IsType<CaseSelectorNavigationParameters>(typeof(CaseSelectorViewModel).GetNavigationParameters());
            Assert.Equal("TaskForm_Case", caseParameter.IdSelector);
            Assert.Same(selected, caseParameter.SelectedItem);
            Assert.IsType<SelectorPage>(shell.CurrentPage);

            // The member box is opened with an empty value and HasGroup set; only its IdSelector
            // is checked on the parameters.
            var memberBox = new OfficeMemberComboBox { IdSelector = "TaskForm_Owner", HasGroup = true, Value = new OfficeMemberComboBoxSelection() };
            await memberBox.OpenSearchPageCommand.ExecuteAsync(null);

            var memberParameter = Assert.IsType<OfficeMemberSelectorParameter>(typeof(OfficeMemberSelectorViewModel).GetNavigationParameters());
            Assert.Equal("TaskForm_Owner", memberParameter.IdSelector);
        }

        [Fact]
        public void AlertConfirmRunsItsConfirmCommandWhenConfirmIsTapped()
        {
            TestApp.Start();
            var confirmed = 0;
            var alert = new AlertConfirm { ConfirmText = "Delete", ConfirmCommand = new AsyncRelayCommand(() => { confirmed++; return Task.CompletedTask; }) };

            // The confirm button is found by its automation id. Tapping it must succeed and run
            // the confirm command exactly once.
            var confirm = Headless.Descendants(alert).OfType<Button>().Single(button => button.AutomationId == "AlertConfirm_ConfirmButton");
            Assert.True(Headless.Tap(confirm));

            Assert.Equal(1, confirmed);
        }
    }
}
