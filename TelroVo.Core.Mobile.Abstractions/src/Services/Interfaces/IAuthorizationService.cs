/*
 * Declares authorization checks: a settable claim list with a membership test, plus two
 * asynchronous checks of an operation on an entity within an area, one returning an ApiResponse.
 */
using TelroVo.Core.Mobile.Abstractions.Services.Remote;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TelroVo.Core.Mobile.Abstractions.Services.Interfaces
{
    public interface IAuthorizationService
    {
        IEnumerable<string> Claims { get; set; }

        bool Contains(string claim);

        Task<ApiResponse<bool>> IsObjectAuthorizedAsync(long entityId, string authorizationArea, string operation);

        Task<bool> CheckAuthorizationAsync(long entityId, string authorizationArea, string operation);
    }
}
