/*
 * A messenger message that hands its PartecipantsSelectorParameter unchanged to the base
 * ValueChangedMessage, where receivers read it as Value.
 */
using Microsoft.Toolkit.Mvvm.Messaging.Messages;
using TelroVo.Legal.Mobile.Models.NavigationParameters;

namespace TelroVo.Legal.Mobile.Messaging {
	public class PartecipantSelectorMessage : ValueChangedMessage<PartecipantsSelectorParameter> {
		public PartecipantSelectorMessage(PartecipantsSelectorParameter content) : base(content) { }
	}
}
