/*
 * Declares app-level initialization from a key and separate user-level initialization.
 */
using Kleos.Mobile.Models.Pendo;
using TelroVo.Core.Mobile.Abstractions.Models.Remote;

namespace Kleos.Mobile.Services
{
    public interface IPendoService
    {
        void AppInitialize(string appKey);
        /// <summary>
        /// The user argument is optional and defaults to null.
        /// </summary>
        void UserInitialize(PendoUserData userData, UserInformation user = null);
    }
}
