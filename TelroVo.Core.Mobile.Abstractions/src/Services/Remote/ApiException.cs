/*
 * Wraps a failed HTTP response and its API Error into one exception. The message and Error come
 * from the supplied Error, or from the response's ReasonPhrase when none is given. The URI and
 * status come from the response.
 */
using System;
using System.Net.Http;

namespace TelroVo.Core.Mobile.Abstractions.Services.Remote
{
    /// <summary>
    /// Exception thrown when response contains an API Error result presented as <see cref="Error"/>
    /// </summary>
    public class ApiException : Exception
    {
        public Uri RequestUri { get; }
        public System.Net.HttpStatusCode StatusCode { get; }
        public Error Error { get; }

        public string RequestBody { get; set; }
        public string ResponseBody { get; set; }

        /// <summary>
        /// httpResponseMessage must be non-null and carry a RequestMessage, because the constructor
        /// reads both without checks.
        /// </summary>
        private ApiException(HttpResponseMessage httpResponseMessage, Error error, Exception innerException = null)
            : base(error?.Message ?? httpResponseMessage.ReasonPhrase, innerException)
        {
            this.RequestUri = httpResponseMessage.RequestMessage.RequestUri;
            this.StatusCode = httpResponseMessage.StatusCode;
            // The Error is never null after construction, so callers can read Error.Message
            // directly.
            this.Error = error ?? new Error { Message = httpResponseMessage.ReasonPhrase };
        }

        public static ApiException Create(HttpResponseMessage httpResponseMessage, Error error = null, Exception innerException = null)
        {
            return new ApiException(httpResponseMessage, error, innerException);
        }
    }
}
