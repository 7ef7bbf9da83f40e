/*
 * A messenger message that wraps CaseSelectorNavigationParameters; the constructor requires the
 * payload, which receivers read through Value.
 */
using Microsoft.Toolkit.Mvvm.Messaging.Messages;
using TelroVo.Legal.Mobile.Models.NavigationParameters;

namespace TelroVo.Legal.Mobile.Messaging {
	public class CaseSelectorMessage : ValueChangedMessage<CaseSelectorNavigationParameters> {
		public CaseSelectorMessage(CaseSelectorNavigationParameters content) : base(content) { }
	}
}
