/*
 * A messenger message with an untyped object payload, so receivers must cast Value.
 */
using Microsoft.Toolkit.Mvvm.Messaging.Messages;

namespace TelroVo.Legal.Mobile.Messaging {
	public class IdentitySelectorMessage : ValueChangedMessage<object> {
		public IdentitySelectorMessage(object content) : base(content) { }
	}
}
