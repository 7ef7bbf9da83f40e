/*
 * A messenger message that hands its OfficeMemberSelectorParameter unchanged to the base
 * ValueChangedMessage, where receivers read it as Value.
 */
using Microsoft.Toolkit.Mvvm.Messaging.Messages;
using TelroVo.Legal.Mobile.Models.NavigationParameters;

namespace TelroVo.Legal.Mobile.Messaging {
	public class OfficeMemberSelectorMessage : ValueChangedMessage<OfficeMemberSelectorParameter> {
		public OfficeMemberSelectorMessage(OfficeMemberSelectorParameter content) : base(content) { }
	}
}
