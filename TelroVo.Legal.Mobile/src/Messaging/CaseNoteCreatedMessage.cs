/*
 * A messenger message that wraps CaseNoteNavigationParameters, which receivers read back from the
 * Value property inherited from ValueChangedMessage.
 */
using Microsoft.Toolkit.Mvvm.Messaging.Messages;
using TelroVo.Legal.Mobile.Models.NavigationParameters;

namespace TelroVo.Legal.Mobile.Messaging {
	public class CaseNoteCreatedMessage : ValueChangedMessage<CaseNoteNavigationParameters> {
		public CaseNoteCreatedMessage(CaseNoteNavigationParameters caseNoteNavigationParameters) : base(caseNoteNavigationParameters) { }
	}
}
