/*
 * Enumerates three lifetime options, Singleton, Transient and Scoped, for service registration.
 */
namespace TelroVo.Core.Mobile.Abstractions.Annotations
{
    public enum ServiceLifetime
    {
        Singleton,
        Transient,
        Scoped
    }
}
