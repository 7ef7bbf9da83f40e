/*
 * Checks the validation rules used on form fields and the ValidatableProperty that combines them.
 * Each rule's Check returns true or false, and its ValidationMessage is a key followed by a
 * placeholder or by the reference date. The date rules are built from the fixed Start, so their
 * limits and messages do not depend on the clock.
 */
using System;
using TelroVo.Core.Mobile.Abstractions.Validation;
using TelroVo.Core.Mobile.Abstractions.Validation.Rules;
using Xunit;

namespace TelroVo.Tests
{
    [Collection(AppCollection.Name)]
    public class ValidationTests
    {
        private static readonly DateTime Start = new DateTime(2026, 3, 15, 10, 0, 0);

        [Fact]
        public void MandatoryFieldRefusesNullAndBlankValues()
        {
            var rule = new IsNotNullOrEmptyRule<string>();

            Assert.False(rule.Check(null));
            // Whitespace-only text counts as empty, and the message keeps its {0} placeholder
            // unfilled.
            Assert.False(rule.Check("  "));
            Assert.True(rule.Check("Rossi"));
            Assert.Equal("General.MandatoryField {0}", rule.ValidationMessage);
        }

        [Fact]
        public void EmailRuleAcceptsEmptyTextAndRefusesMalformedAddresses()
        {
            var rule = new EmailValidationRule();

            // Empty text passes, so an empty field is left to the mandatory rule; only non-empty
            // malformed addresses fail.
            Assert.True(rule.Check(string.Empty));
            Assert.True(rule.Check("mario.rossi@studio.it"));
            Assert.False(rule.Check("mario.rossi@"));
        }

        [Fact]
        public void LaterDateTimeMustPassTheMinimumDuration()
        {
            var rule = new HigherDateTimeValidationRule<DateTime?>(Start, durationMinues: 30);

            // The later value must exceed Start by more than 30 minutes: exactly 30 fails and 31
            // passes. An unset value passes.
            Assert.False(rule.Check(Start.AddMinutes(30)));
            Assert.True(rule.Check(Start.AddMinutes(31)));
            Assert.True(rule.Check(null));
            // The message appends Start's date in day/month/year form.
            Assert.Equal("General.ErrorHigherDateTimeValidation 15/03/2026", rule.ValidationMessage);
        }

        [Fact]
        public void LaterDateWithoutTimeRefusesTheSameDay()
        {
            // With checkTimeDate false only dates are compared: five hours later is the same day
            // and fails, while midnight of the next day passes.
            var rule = new HigherDateTimeValidationRule<DateTime>(Start, checkTimeDate: false);

            Assert.False(rule.Check(Start.AddHours(5)));
            Assert.True(rule.Check(Start.AddDays(1).Date));
        }

        [Fact]
        public void OneMonthDurationCountsThirtyDaysEitherWay()
        {
            var rule = new DurationValidationRule<DateTime>(Start);

            // The default limit is 30 days. Exactly 30 days later passes and one minute more
            // fails. 31 days earlier also fails, so the limit holds in both directions.
            Assert.True(rule.Check(Start.AddDays(30)));
            Assert.False(rule.Check(Start.AddDays(30).AddMinutes(1)));
            Assert.False(rule.Check(Start.AddDays(-31)));
            Assert.Equal("General.ErrorDurationDateTimeValidation 15/03/2026", rule.ValidationMessage);
        }

        [Fact]
        public void ActualMonthDurationFollowsTheLengthOfTheMonth()
        {
            // MaxActualDaysMonth takes the limit from the length of Start's month. From the first
            // of a 29-day February, the first of the next month at midnight is exactly on the
            // limit, and one minute later is over it.
            var rule = new DurationValidationRule<DateTime>(new DateTime(2024, 2, 1), DurationValidationRule<DateTime>.DurationValidationRuleType.MaxActualDaysMonth);

            Assert.True(rule.Check(new DateTime(2024, 3, 1)));
            Assert.False(rule.Check(new DateTime(2024, 3, 1, 0, 1, 0)));
        }

        private sealed class Appointment
        {
            public string Subject { get; set; }
        }

        [Fact]
        public void ValidatablePropertyWritesThroughAndGathersEveryFailedRule()
        {
            var appointment = new Appointment();
            var changes = 0;
            // The lambda identifies Subject, which Value writes to, and the callback counts each
            // change of value.
            var subject = new ValidatableProperty<Appointment, string>(appointment, () => appointment.Subject, () => changes++);
            subject.AddValidationRule(new IsNotNullOrEmptyRule<string>());
            subject.AddValidationRule(new GenericValidationRule<string>(value => value?.Length > 3, "Subject.TooShort"));

            Assert.False(subject.Validate());
            // Both rules fail on null, and ErrorText joins their messages with NewLine. The key
            // given to GenericValidationRule comes back with the same {0} suffix.
            Assert.Equal("General.MandatoryField {0}" + Environment.NewLine + "Subject.TooShort {0}", subject.ErrorText);

            subject.Value = "Udienza";
            // The second, equal assignment raises no change, so the callback count stays at 1.
            subject.Value = "Udienza";

            Assert.Equal("Udienza", appointment.Subject);
            Assert.Equal(1, changes);
            Assert.True(subject.Validate());
            // Once every rule passes, ErrorText is null rather than empty.
            Assert.Null(subject.ErrorText);
        }
    }
}
