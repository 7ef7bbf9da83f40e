using TelroVo.Core.Mobile.Abstractions.Annotations;
using TelroVo.Core.Mobile.Abstractions.Services.UserInterface;
using TelroVo.Core.Mobile.Abstractions.Views;
using TelroVo.Core.Mobile.Abstractions.Views.LifeCycle;
using TelroVo.Core.Mobile.Abstractions.Views.Theming;
using TelroVo.Legal.Mobile.Helpers;
using TelroVo.Legal.Mobile.ViewModels;
using TelroVo.Legal.Mobile.Views.Shared;

namespace TelroVo.Legal.Mobile.Views
{
	[WKView("ToDos", typeof(ToDosViewModel))]
	public partial class ToDosPage : WKContentPageBase { }
}
