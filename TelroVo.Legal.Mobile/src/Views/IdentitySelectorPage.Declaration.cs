using TinyHelpers.Extensions;

using TelroVo.Legal.Mobile.Models;
using TelroVo.Legal.Mobile.ViewModels;
using TelroVo.Legal.Mobile.Views.Base;
using TelroVo.Core.Mobile.Abstractions;
using TelroVo.Core.Mobile.Abstractions.Annotations;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TelroVo.Legal.Mobile.Views;
public partial class IdentitySelectorPage : BaseSearchPage
{
}
