/*
 * View model for the case edit screen that holds no state of its own and defers entering to its
 * base class.
 */
namespace TelroVo.Legal.Mobile.ViewModels
{
    public class CaseEditViewModel : WKViewModels.WKViewModelLegalBase
    {
        public CaseEditViewModel()
        { }

        private void SetView()
        {
        }

        private void SetDataView()
        {
        }

        public override void OnEntered(object parameter)
        {
            base.OnEntered(parameter);
        }
    }
}
