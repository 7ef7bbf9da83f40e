/*
 * A messenger message whose string payload must be passed and is read through Value.
 */
using Microsoft.Toolkit.Mvvm.Messaging.Messages;

namespace TelroVo.Legal.Mobile.Messaging {
	public class UploadDocumentMessage : ValueChangedMessage<string> {
		public UploadDocumentMessage(string content) : base(content) { }
	}
}
