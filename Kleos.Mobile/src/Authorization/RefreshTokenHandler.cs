using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace Kleos.Mobile.Authorization
{
    /// <summary>
    /// Sends each request with the stored access token as its bearer token. A 401 answer makes it
    /// refresh the token once and send the request again with the new one.
    /// </summary>
    public class RefreshTokenHandler : DelegatingHandler
    {
        private readonly Func<CancellationToken, Task<string>> getAccessTokenAsync;
        private readonly Func<CancellationToken, Task> refreshTokenAsync;

        public RefreshTokenHandler(Func<CancellationToken, Task<string>> getAccessTokenAsync, Func<CancellationToken, Task> refreshTokenAsync, HttpMessageHandler innerHandler)
            : base(innerHandler)
        {
            this.getAccessTokenAsync = getAccessTokenAsync;
            this.refreshTokenAsync = refreshTokenAsync;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            await SetBearerAsync(request, cancellationToken);
            var response = await base.SendAsync(request, cancellationToken);

            if (response.StatusCode != HttpStatusCode.Unauthorized)
                return response;

            // A failed refresh throws to the caller; the first answer is dropped either way.
            response.Dispose();
            await refreshTokenAsync(cancellationToken);
            await SetBearerAsync(request, cancellationToken);
            return await base.SendAsync(request, cancellationToken);
        }

        private async Task SetBearerAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var accessToken = await getAccessTokenAsync(cancellationToken);
            request.Headers.Authorization = string.IsNullOrEmpty(accessToken) ? null : new AuthenticationHeaderValue("Bearer", accessToken);
        }
    }
}
