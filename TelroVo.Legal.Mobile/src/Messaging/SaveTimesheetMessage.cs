/*
 * A messenger message with a required string payload, read through Value.
 */
using Microsoft.Toolkit.Mvvm.Messaging.Messages;

namespace TelroVo.Legal.Mobile.Messaging {
	public class SaveTimesheetMessage : ValueChangedMessage<string> {
		public SaveTimesheetMessage(string content) : base(content) { }
	}
}
