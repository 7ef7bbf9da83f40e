using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions.Services.Interfaces;
using TelroVo.Core.Mobile.Abstractions.Services.Remote;
using TelroVo.Legal.Mobile.Services.Api;

namespace TelroVo.Legal.Mobile.Services
{
    /// <summary>
    /// Performs authorization checks
    /// </summary>
    public class AuthorizationService : IAuthorizationService
    {
        /// <inheritdoc/>
        public IEnumerable<string> Claims { get; set; }

        /// <inheritdoc/>
        public bool Contains(string claim)
        {
            // With no claims loaded, every claim check fails instead of throwing, so callers can
            // ask before sign-in completes.
            if (Claims == null)
            {
                return false;
            }

            // Claim names match regardless of letter case.
            return Claims.Contains(claim, StringComparer.InvariantCultureIgnoreCase);
        }

        /// <inheritdoc/>
        public async Task<ApiResponse<bool>> IsObjectAuthorizedAsync(long entityId, string authorizationArea, string operation)
        {
            return await ApiClient.GetInstance().IsObjectAuthorizedAsync(entityId, authorizationArea, operation);
        }

        /// <summary>
        /// Checks if Operation (Update/Insert/Select/Delete) is refused on specified entityId and authorizationMethod.
        /// Example: if you want to check if a specific user is denied access to a specific case, then
        /// you can use this method as the following:
        /// bool notAuthorized = await CheckAuthorizationAsync(case.CaseId, "Case", "Select");
        /// </summary>
        public async Task<bool> CheckAuthorizationAsync(long entityId, string authorizationArea, string operation)
        {
            ApiResponse<bool> response = await IsObjectAuthorizedAsync(entityId, authorizationArea, operation);
            // A failed call counts as refused, so callers never act on a result the server
            // did not confirm.
            return !(response.Success && response.Result);
        }
    }
}
