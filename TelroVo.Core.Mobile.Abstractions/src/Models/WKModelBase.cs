/*
 * Abstract base for observable models, inheriting ObservableObject's change notification.
 */
using Microsoft.Toolkit.Mvvm.ComponentModel;

namespace TelroVo.Core.Mobile.Abstractions.Models
{
    public abstract class WKModelBase : ObservableObject
    {
        protected WKModelBase()
        {
        }
    }
}
