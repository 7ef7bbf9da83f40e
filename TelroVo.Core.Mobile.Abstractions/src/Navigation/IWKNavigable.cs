/*
 * Callbacks a navigable object receives, two carrying a parameter, one on close.
 */
namespace TelroVo.Core.Mobile.Abstractions.Navigation
{
    public interface IWKNavigable
    {
        void OnActivating(object parameter);
        void OnEntered(object parameter);
        void OnClosed();
    }
}
