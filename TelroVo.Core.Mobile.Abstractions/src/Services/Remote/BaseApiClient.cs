/*
 * Builds each request from a method, a URL and an optional JSON or multipart body, sends it
 * through CreateHttpClient and reads the answer into an envelope object. Every request goes
 * through SendCheckedAsync, which throws an ApiException holding the answer's body and any parsed
 * error for a non-success status, so the helpers above only ever see success. SendAsync then
 * deserializes the body as a read type. When a model key points to a registered subclass, that
 * type is built at runtime and its result is copied into the envelope type the caller asked for.
 * The raw stream and response helpers skip deserialization and leave disposal to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using TelroVo.Core.Mobile.Abstractions.Extensions;
using Xamarin.Essentials;

namespace TelroVo.Core.Mobile.Abstractions.Services.Remote
{
    /// <summary>
    /// Sends the API's requests through the app's named HttpClient and reads the answers in the
    /// API envelope. A model key names the model registered under it, so a country's model is read
    /// in place of the common one. A failed status becomes an ApiException carrying the envelope's
    /// error.
    /// </summary>
    public abstract class BaseApiClient : WKServiceBase
    {
        /// <summary>
        /// One options object for both directions: request bodies are written with it and answers
        /// are read with it, so property naming matches both ways.
        /// </summary>
        private static JsonSerializerOptions JsonOptions => ApiExtensions.jsonSerializerOptions;

        #region Requests

        protected async Task<ApiResponse<T>> GetAsync<T>(string modelKey, string url, CancellationToken cancellationToken = default)
        {
            // Example: with T as Base and the key registering Derived, a subclass of Base, the
            // body is read as ApiResponse<Derived> and then wrapped into ApiResponse<Base>. With
            // no key, both types are ApiResponse<Base> and no copy happens.
            var modelType = GetModelType(modelKey, typeof(T));
            return (ApiResponse<T>)await SendAsync(HttpMethod.Get, url, null, typeof(ApiResponse<>).MakeGenericType(modelType), typeof(ApiResponse<T>), cancellationToken);
        }

        /// <summary>
        /// TList is the list type the caller wants (IEnumerable of the model); the items are read as
        /// the model registered under the key.
        /// </summary>
        protected async Task<ApiResponse<TList>> GetListAsync<TList>(string modelKey, string url, CancellationToken cancellationToken = default)
        {
            // TList must be generic: for IEnumerable<Item> this picks Item. A non-generic TList
            // has no arguments, and First throws InvalidOperationException.
            var itemType = typeof(TList).GetGenericArguments().First();
            var modelType = GetModelType(modelKey, itemType);
            // The items are read into a List of the model type, and the envelope is then rebuilt
            // as ApiResponse<TList> around that list.
            return (ApiResponse<TList>)await SendAsync(HttpMethod.Get, url, null, typeof(ApiResponse<>).MakeGenericType(typeof(List<>).MakeGenericType(modelType)), typeof(ApiResponse<TList>), cancellationToken);
        }

        /// <summary>
        /// There is no model key here, so the list is read straight into
        /// ApiResponse&lt;IEnumerable&lt;TItem&gt;&gt; without any copy.
        /// </summary>
        protected Task<ApiResponse<IEnumerable<TItem>>> GetListAsync<TItem>(string url, CancellationToken cancellationToken = default)
            => ReadAsync<ApiResponse<IEnumerable<TItem>>>(HttpMethod.Get, url, null, cancellationToken);

        /// <summary>
        /// The caller disposes the stream, which holds the answer's body.
        /// </summary>
        protected async Task<Stream> GetStreamAsync(string url, CancellationToken cancellationToken = default)
        {
            // The response is not disposed here, because the returned stream reads from its
            // content. A failed status never reaches this point.
            var response = await SendCheckedAsync(HttpMethod.Get, url, null, cancellationToken);
            return await response.Content.ReadAsStreamAsync(cancellationToken);
        }

        protected Task<ApiResponse> PostAsync(string url, CancellationToken cancellationToken = default)
            => ReadAsync<ApiResponse>(HttpMethod.Post, url, null, cancellationToken);

        protected Task<ApiResponse> PostAsync(string url, object body, CancellationToken cancellationToken = default)
            => ReadAsync<ApiResponse>(HttpMethod.Post, url, CreateJsonContent(body), cancellationToken);

        /// <summary>
        /// When body keeps its default, a reference-type TIn gives null, and the request is sent
        /// without content.
        /// </summary>
        protected Task<ApiResponse<TOut>> PostWithResultAsync<TIn, TOut>(string url, TIn body = default, CancellationToken cancellationToken = default)
            => ReadAsync<ApiResponse<TOut>>(HttpMethod.Post, url, CreateJsonContent(body), cancellationToken);

        protected async Task<ApiResponse<TOut>> PostWithResultAsync<TIn, TOut>(string modelKey, string url, TIn body, CancellationToken cancellationToken = default)
        {
            var modelType = GetModelType(modelKey, typeof(TOut));
            return (ApiResponse<TOut>)await SendAsync(HttpMethod.Post, url, CreateJsonContent(body), typeof(ApiResponse<>).MakeGenericType(modelType), typeof(ApiResponse<TOut>), cancellationToken);
        }

        protected Task<PaginatedApiResponse<TItem>> PostWithPaginatedResultAsync<TIn, TItem>(string url, TIn body, CancellationToken cancellationToken = default)
            => ReadAsync<PaginatedApiResponse<TItem>>(HttpMethod.Post, url, CreateJsonContent(body), cancellationToken);

        protected async Task<PaginatedApiResponse<TItem>> PostWithPaginatedResultAsync<TIn, TItem>(string modelKey, string url, TIn body, CancellationToken cancellationToken = default)
        {
            var modelType = GetModelType(modelKey, typeof(TItem));
            // No return type is given, so SendAsync hands back the read object unchanged. Its
            // Success, Error and UnauthorizedRequest are read through the ApiResponse cast.
            var response = (ApiResponse)await SendAsync(HttpMethod.Post, url, CreateJsonContent(body), typeof(PaginatedApiResponse<>).MakeGenericType(modelType), null, cancellationToken);
            // The model type is only known at runtime, so the page and its fields are reached by
            // reflection, through the names of the generic properties.
            var page = response.GetType().GetProperty(nameof(ApiResponse<object>.Result)).GetValue(response);
            // The page is rebuilt for TItem. Each item is cast one by one, a null item list stays
            // null, a null page gives a null Result, and TotalCount is unboxed as int.
            return new PaginatedApiResponse<TItem>
            {
                Success = response.Success,
                Error = response.Error,
                UnauthorizedRequest = response.UnauthorizedRequest,
                Result = page == null ? null : new PaginatedResult<TItem>
                {
                    Items = ((System.Collections.IEnumerable)page.GetType().GetProperty(nameof(PaginatedResult<object>.Items)).GetValue(page))?.Cast<TItem>().ToList(),
                    TotalCount = (int)page.GetType().GetProperty(nameof(PaginatedResult<object>.TotalCount)).GetValue(page)
                }
            };
        }

        protected Task<ApiResponse> PutAsync(string url, object body, CancellationToken cancellationToken = default)
            => ReadAsync<ApiResponse>(HttpMethod.Put, url, CreateJsonContent(body), cancellationToken);

        protected Task<ApiResponse<TOut>> PutWithResultAsync<TIn, TOut>(string url, TIn body, CancellationToken cancellationToken = default)
            => ReadAsync<ApiResponse<TOut>>(HttpMethod.Put, url, CreateJsonContent(body), cancellationToken);

        protected Task<ApiResponse> DeleteAsync(string url, CancellationToken cancellationToken = default)
            => ReadAsync<ApiResponse>(HttpMethod.Delete, url, null, cancellationToken);

        /// <summary>
        /// The caller reads and disposes the answer; a failed status has already thrown.
        /// </summary>
        protected Task<HttpResponseMessage> PostWitHttpResponseMessageAsync<TIn>(string url, TIn body, CancellationToken cancellationToken = default)
            => SendCheckedAsync(HttpMethod.Post, url, CreateJsonContent(body), cancellationToken);

        /// <summary>
        /// Sends the DTO as the JSON part "input" and the file as the part "file" of a multipart
        /// form.
        /// </summary>
        protected async Task<ApiResponse<TOut>> UploadAsync<TIn, TOut>(string url, TIn input, FileResult file, CancellationToken cancellationToken = default)
        {
            // The using declaration keeps the file stream open until the method ends, which is
            // after the awaited request has sent it.
            using var stream = await file.OpenReadAsync();
            // The parts are named input and file, and the file part also carries the picked file's
            // name.
            var content = new MultipartFormDataContent
            {
                { CreateJsonContent(input), "input" },
                { new StreamContent(stream), "file", file.FileName }
            };
            return await ReadAsync<ApiResponse<TOut>>(HttpMethod.Post, url, content, cancellationToken);
        }

        #endregion

        #region Transport

        /// <summary>
        /// The model registered under the key when it is a kind of the wanted type, else the wanted
        /// type itself.
        /// </summary>
        private Type GetModelType(string modelKey, Type wantedType)
        {
            // A null, empty or blank key means no override.
            if (string.IsNullOrWhiteSpace(modelKey))
            {
                return wantedType;
            }

            try
            {
                // Calls the base class's one-argument lookup for the key.
                var modelType = GetModelType(modelKey);
                // The registered type is used only when it is the wanted type or derives from it;
                // an unrelated registration is ignored. Example: wanted Base with Derived
                // registered gives Derived, and wanted Base with Other registered gives Base.
                return wantedType.IsAssignableFrom(modelType) ? modelType : wantedType;
            }
            catch (TinyIoC.TinyIoCResolutionException)
            {
                return wantedType;
            }
        }

        private static HttpContent CreateJsonContent(object body)
        {
            // The body is serialized by its runtime type, so the properties of a subclass passed
            // as a base type are included. A null body means no content at all.
            return body == null ? null : new StringContent(JsonSerializer.Serialize(body, body.GetType(), JsonOptions), Encoding.UTF8, "application/json");
        }

        private async Task<T> ReadAsync<T>(HttpMethod method, string url, HttpContent content, CancellationToken cancellationToken) where T : class
        {
            // No return type is passed, so the read object is returned as is and only cast.
            return (T)await SendAsync(method, url, content, typeof(T), null, cancellationToken);
        }

        /// <summary>
        /// Reads the answer as readType; when the caller wants another envelope type, the result is
        /// copied into it.
        /// </summary>
        private async Task<object> SendAsync(HttpMethod method, string url, HttpContent content, Type readType, Type returnType, CancellationToken cancellationToken)
        {
            // The response is disposed when this method returns; the body has been read by then.
            using var response = await SendCheckedAsync(method, url, content, cancellationToken);
            // The body is read as text first, so the same string can be attached to the exception
            // if parsing fails.
            var body = await response.Content.ReadAsStringAsync(cancellationToken);
            object output;
            try
            {
                // A body of null deserializes to null, which is returned below without a copy.
                output = JsonSerializer.Deserialize(body, readType, JsonOptions);
            }
            catch (JsonException parsingException)
            {
                // A success status with an unreadable body still becomes an ApiException, with no
                // envelope error and with the parsing error passed along.
                var apiException = ApiException.Create(response, null, parsingException);
                apiException.ResponseBody = body;
                throw apiException;
            }

            // There is nothing to copy when no other envelope was asked for, when the types
            // already match, or when there is no object.
            if (returnType == null || returnType == readType || output == null)
            {
                return output;
            }

            // The Result is taken by name from the read envelope and passed with it to a
            // constructor of the wanted envelope type, which must accept these two values.
            var result = readType.GetProperty(nameof(ApiResponse<object>.Result)).GetValue(output);
            return Activator.CreateInstance(returnType, output, result);
        }

        private async Task<HttpResponseMessage> SendCheckedAsync(HttpMethod method, string url, HttpContent content, CancellationToken cancellationToken)
        {
            // Content may be null for requests without a body.
            var request = new HttpRequestMessage(method, url) { Content = content };
            var response = await CreateHttpClient().SendAsync(request, cancellationToken);
            // Keeps the request attached to the response that is handed to ApiException.Create,
            // even where the handler left it unset.
            response.RequestMessage ??= request;
            if (response.IsSuccessStatusCode)
            {
                return response;
            }

            // The error body is read in full before parsing.
            var body = await response.Content.ReadAsStringAsync(cancellationToken);
            Error error = null;
            try
            {
                // An empty or non-JSON body throws JsonException, which is swallowed below. Error
                // then stays null, and the status alone describes the failure.
                error = JsonSerializer.Deserialize<ApiResponse>(body, JsonOptions)?.Error;
            }
            catch (JsonException)
            {
            }

            var apiException = ApiException.Create(response, error);
            apiException.ResponseBody = body;
            // The caller never receives this response, so it is disposed here. The body string has
            // already been copied into the exception.
            response.Dispose();
            throw apiException;
        }

        #endregion
    }
}
