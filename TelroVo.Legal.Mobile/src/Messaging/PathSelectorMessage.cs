/*
 * A messenger message wrapping PathSelectorNavigationParameters, passed unchanged to the base
 * class and read back through Value.
 */
using Microsoft.Toolkit.Mvvm.Messaging.Messages;
using TelroVo.Legal.Mobile.Models.NavigationParameters;

namespace TelroVo.Legal.Mobile.Messaging {
	public class PathSelectorMessage : ValueChangedMessage<PathSelectorNavigationParameters> {
		public PathSelectorMessage(PathSelectorNavigationParameters content) : base(content) { }
	}
}
