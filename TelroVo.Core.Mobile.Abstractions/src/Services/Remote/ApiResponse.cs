using System.Collections.Generic;

namespace TelroVo.Core.Mobile.Abstractions.Services.Remote
{
    /// <summary>
    /// Common API response
    /// </summary>
    public class ApiResponse
    {
        /// <summary>
        /// Result of API request
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Error returned by the API
        /// </summary>
        public Error Error { get; set; }

        /// <summary>
        /// Flag spagato perchè il BE non ritorna elegantemente lo status code 401 nella risposta
        /// ma nella risposta il campo UnauthorizedRequest settato a true indica realmente che 
        /// la request non è stata autorizzata
        /// </summary>
        public bool UnauthorizedRequest { get; set; }
    }

    public class Error
    {
        public int Code { get; set; }
        public string Message { get; set; }
        public string Details { get; set; }
        public IEnumerable<ValidationError> ValdationErrors { get; set; }
    }

    public class ValidationError
    {
        /// <summary>
        /// Gets the validation error message.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets the name of the member that contains the validation error.
        /// </summary>
        public string[] Members { get; set; }
    }

    /// <summary>
    /// Generic API response
    /// </summary>
    public class ApiResponse<T> : ApiResponse
    {
        /// <summary>
        /// Result of the API request
        /// </summary>
        public T Result { get; set; }

        /// <summary>
        /// Parameterless constructor for deserialization.
        /// </summary>
        public ApiResponse()
        {
        }

        /// <summary>
        /// Creates API response from another response with new result
        /// </summary>
        /// <param name="source">Source response</param>
        /// <param name="result">New response data</param>
        public ApiResponse(ApiResponse source, T result)
        {
            this.Success = source.Success;
            this.Error = source.Error;
            this.UnauthorizedRequest = source.UnauthorizedRequest;
            this.Result = result;
        }
    }
}
