/*
 * Rejects any edit to an attached Entry whose new text fails RegularExpression by putting back the
 * previous text. The handler is subscribed on attach and removed on detach.
 */
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Kleos.Mobile.Behaviors
{
    [Preserve(AllMembers = true)]
    public sealed class RegularExpressionEntryValidator : Behavior<Entry>
    {
        public string RegularExpression { get; set; }

        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += Bindable_TextChanged;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.TextChanged -= Bindable_TextChanged;
        }

        void Bindable_TextChanged(object sender, TextChangedEventArgs e)
        {
            Entry entry = (Entry)sender;
            // A null Text is tested as an empty string, so a pattern that rejects empty input also
            // stops the field from being cleared.
            bool isValid = Regex.IsMatch(entry.Text ?? string.Empty, RegularExpression);
            if (!isValid)
            {
                // Unsubscribing during the restore keeps the reset from raising TextChanged back
                // into this handler.
                entry.TextChanged -= Bindable_TextChanged;
                ((IElementController)entry).SetValueFromRenderer(Entry.TextProperty, e.OldTextValue);
                entry.TextChanged += Bindable_TextChanged;
            }
        }
    }
}
