/*
 * A messenger message whose string payload must be passed and is read through Value.
 */
using Microsoft.Toolkit.Mvvm.Messaging.Messages;

namespace TelroVo.Legal.Mobile.Messaging {
	public class SaveDocumentPropertiesMessage : ValueChangedMessage<string> {
		public SaveDocumentPropertiesMessage(string content) : base(content) { }
	}
}
