/*
 * Keeps the combo box's group choices in step with its bound data: whenever the binding context,
 * Value or OfficeMemberGroups changes, it rebuilds the available groups, resets state and picks a
 * default group, which also decides whether the member text field is enabled.
 */
using System;
using System.Collections;
using System.Linq;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Forms;

namespace TelroVo.Legal.Mobile.Controls
{
    public partial class OfficeMemberComboBox
    {
        public OfficeMemberComboBox()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            UpdatedOpenSearchPageCommandCanExecuteDependencies();
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == ValueProperty.PropertyName || propertyName == OfficeMemberGroupsProperty.PropertyName)
            {
                UpdatedOpenSearchPageCommandCanExecuteDependencies();
            }
        }

        private void UpdatedOpenSearchPageCommandCanExecuteDependencies()
        {
            // Copies the groups into a new list so that the removal below leaves the bound
            // OfficeMemberGroups collection unchanged.
            AvailableMemberGroups = OfficeMemberGroups == null ? null : new ArrayList(OfficeMemberGroups);

            ResetState();

            if (Value?.OfficeMember != null && Value.OfficeMemberGroup != null && AvailableMemberGroups != null &&
                AvailableMemberGroups.Contains(Value.OfficeMemberGroup))
            {
                AvailableMemberGroups.Remove(Value.OfficeMemberGroup);
            }

            // Chosen from the full OfficeMemberGroups, not the filtered copy; it is null when that
            // list is null or empty or in edited mode, and a null choice disables the text field.
            SelectedMemberGroup = OfficeMemberGroups == null || IsEditedMode || OfficeMemberGroups.Count <= 0
                ? null
                : OfficeMemberGroups.FirstOrDefault();
            OfficeMemberTextEdit.IsEnabled = SelectedMemberGroup != null;
        }
    }
}
