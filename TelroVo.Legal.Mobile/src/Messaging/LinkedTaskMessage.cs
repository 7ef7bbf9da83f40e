/*
 * A messenger message with an untyped object payload that receivers must cast.
 */
using Microsoft.Toolkit.Mvvm.Messaging.Messages;

namespace TelroVo.Legal.Mobile.Messaging {
	public class LinkedTaskMessage : ValueChangedMessage<object> {
		public LinkedTaskMessage(object content) : base(content) { }
	}
}
