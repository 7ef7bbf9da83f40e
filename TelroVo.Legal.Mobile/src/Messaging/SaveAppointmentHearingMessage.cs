/*
 * A messenger message whose string payload is optional and is null when the constructor gets no
 * argument.
 */
using Microsoft.Toolkit.Mvvm.Messaging.Messages;

namespace TelroVo.Legal.Mobile.Messaging {
	public class SaveAppointmentHearingMessage : ValueChangedMessage<string> {
		public SaveAppointmentHearingMessage(string content = null) : base(content) { }
	}
}
