/*
 * Sends JSON, multipart file, GET and DELETE requests to a shared base URL and turns the responses
 * into typed results or RestException. Each protected helper ends in a method that builds the URI
 * with Path.Combine, logs it, and hands a request lambda to ExecuteQueryAsync. ExecuteQueryAsync
 * creates an HttpClient and applies the static timeout and, when asked, the bearer token. A 401 or
 * UnauthorizedAccessException there calls the subclass's DoLoginAsync and retries once. Responses
 * go through GetResponseOrRaiseException or GetStreamResponseOrRaiseException, which turn
 * non-success statuses, wrong content types and parse failures into RestException.
 */
using System;
using System.Globalization;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using TalviRex.Contracts.Next.Response;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace TalviRex.Contracts.Next.REST;

public abstract class RestClientBase
{
    public static string BaseUrl { get; set; } = "https://api-backend.example/";
    /// <summary>
    /// Read on each request by SetTimeoutAndAuthentication, so a change applies to the next request
    /// of every instance; HttpClient rejects zero or negative timeouts, so the value must be
    /// positive.
    /// </summary>
    public static int RequestTimeoutInSeconds { get; set; } = 20;
    /// <summary>
    /// Sent as the Bearer Authorization header on authenticated requests when non-blank; cleared by
    /// ResetAuthentication and checked for expiry by IsAuthenticated.
    /// </summary>
    protected string? _bearerToken;

    protected readonly ILogger<RestClientBase> _logger;
    protected readonly IHttpClientFactory _httpClientFactory;
    /// <summary>
    /// Its token is passed to every HTTP call this instance sends.
    /// </summary>
    private readonly CancellationTokenSource _cancellationTokenSource;
    
    protected abstract string ApiVersion { get; }

    public RestClientBase(string baseUrl, ILogger<RestClientBase> logger, IHttpClientFactory httpClientFactory)
    {
        // BaseUrl is static, so constructing another client changes the base URL for all existing
        // instances as well.
        BaseUrl = baseUrl;
        _logger = logger;
        _httpClientFactory = httpClientFactory;
        
        _cancellationTokenSource = new CancellationTokenSource();
    }

    #region Methods

    // POST
    // ReSharper disable once UnusedMethodReturnValue.Local
    protected async Task<TResult> PostAsync<TRequestBody,TResult>(string uri, TRequestBody requestBody)
    {
        return await PostAsync<TRequestBody, TResult>(true, uri, requestBody);
    }
    
    protected async Task PostAsync<TRequestBody>(string uri, TRequestBody requestBody)
    {
        // With result type object the response body is still read and parsed as JSON by
        // GetResponseOrRaiseException, then discarded.
        await PostAsync<TRequestBody, object>(true, uri, requestBody);
    }
    
    protected async Task PostFileAsync(string uri, string filePath, DateTime fileDate)
    {
        await PostFileAsync<object>(true, uri, filePath, fileDate);
    }
    
    /// <summary>
    /// Passes needAuthentication false, so no bearer header is set and a 401 does not trigger
    /// re-login; an UnauthorizedAccessException still does.
    /// </summary>
    protected async Task<TResult> PostWithoutAuthenticationAsync<TRequestBody,TResult>(string uri, TRequestBody requestBody)
    {
        return await PostAsync<TRequestBody, TResult>(false, uri, requestBody);
    }
    
    protected async Task PostWithoutAuthenticationAsync<TRequestBody>(string uri, TRequestBody requestBody)
    {
        await PostAsync<TRequestBody, object>(false, uri, requestBody);
    }
    
    private async Task<TResult> PostFileAsync<TResult>(bool needAuthentication, string uri, string filePath, DateTime fileDate)
    {
        string requestUri = Path.Combine(BaseUrl, uri);
        try
        {
            using FileStream fileStream = File.OpenRead(filePath);
            using var fileForm = new MultipartFormDataContent();
            
            using var streamContent = new StreamContent(fileStream);
            // The form carries two fields: the file stream under the name file with its bare file
            // name, and fileDate as yyyy-MM-dd text.
            fileForm.Add(streamContent, "file", Path.GetFileName(filePath));
            fileForm.Add(new StringContent(fileDate.ToString("yyyy-MM-dd")), "fileDate");
            
            _logger?.LogDebug("POST {uri}", requestUri);
            return await ExecuteQueryAsync(async httpClient =>
            {
                using var response = await httpClient.PostAsync(requestUri, fileForm, _cancellationTokenSource.Token).ConfigureAwait(false);
                return await GetResponseOrRaiseException<TResult>(response);
            }, needAuthentication, true);
        }
        catch (Exception e)
        {
            _logger?.LogError(e, "HTTP POST Fehler {uri}: {error}", requestUri, e.Message);
            throw;
        }
    }
    
    private async Task<TResult> PostAsync<TRequestBody, TResult>(bool needAuthentication, string uri, TRequestBody requestBody)
    {
        string requestUri = Path.Combine(BaseUrl, uri);
        try
        {
            // Serialized once, before the request lambda runs, with Newtonsoft default settings; a
            // null body becomes the JSON literal null.
            var by = JsonConvert.SerializeObject(requestBody);
            var stringContent = new StringContent(by, Encoding.UTF8, "application/json");
            
            _logger?.LogDebug("POST {uri}", requestUri);
            return await ExecuteQueryAsync(async httpClient =>
            {
                using var response = await httpClient.PostAsync(requestUri, stringContent, _cancellationTokenSource.Token).ConfigureAwait(false);
                return await GetResponseOrRaiseException<TResult>(response);
            }, needAuthentication, true);
        }
        catch (Exception e)
        {
            // Logs each failure with the full URI and rethrows the original exception: status and
            // parsing errors arrive as RestException, while transport errors and timeouts surface
            // as HttpClient threw them.
            _logger?.LogError(e, "HTTP POST Fehler {uri}: {error}", requestUri, e.Message);
            throw;
        }
    }

    // PUT
    protected async Task<TResult> PutAsync<TRequestBody, TResult>(string uri, TRequestBody requestBody)
    {
        return await PutAsync<TRequestBody, TResult>(true, uri, requestBody);
    }
    protected async Task PutAsync<TRequestBody>(string uri, TRequestBody requestBody)
    {
        await PutAsync<TRequestBody, object>(true, uri, requestBody);
    }

    protected async Task<TResult> PutWithoutAuthenticationAsync<TRequestBody, TResult>(string uri, TRequestBody requestBody)
    {
        return await PutAsync<TRequestBody, TResult>(false, uri, requestBody);
    }

    private async Task<TResult> PutAsync<TRequestBody, TResult>(bool needAuthentication, string uri, TRequestBody requestBody)
    {
        string requestUri = Path.Combine(BaseUrl, uri);
        try
        {
            var by = JsonConvert.SerializeObject(requestBody);
            var stringContent = new StringContent(by, Encoding.UTF8, "application/json");
            
            _logger?.LogDebug("PUT {uri}", requestUri);
            return await ExecuteQueryAsync(async httpClient =>
            {
                using var response = await httpClient.PutAsync(requestUri, stringContent, _cancellationTokenSource.Token).ConfigureAwait(false);
                return await GetResponseOrRaiseException<TResult>(response);
            }, needAuthentication, true);
        }
        catch (Exception e)
        {
            _logger?.LogError(e, "HTTP PUT Fehler {uri}: {error}", requestUri, e.Message);
            throw;
        }
    }

    // GET
    protected async Task<TResult> GetWithoutAuthenticationAsync<TResult>(string uri, params string[] uriParameters)
    {
        return await GetAsync<TResult>(false, uri, uriParameters);
    }

    protected async Task<TResult> GetAsync<TResult>(string uri, params string[] uriParameters)
    {
        return await GetAsync<TResult>(true, uri, uriParameters);
    }
    
    protected async Task<Stream> GetStreamAsync(string uri, params string[] uriParameters)
    {
        return await GetStreamAsync(true, uri, uriParameters);
    }

    protected async Task DeleteAsync(string uri)
    {
        await DeleteAsync<object>(uri);
    }

    /// <summary>
    /// Always sends the bearer token; there is no DELETE variant without authentication.
    /// </summary>
    protected async Task<TResult> DeleteAsync<TResult>(string uri)
    {
        string requestUri = Path.Combine(BaseUrl, uri);
        try
        {
            _logger?.LogDebug("DELETE {uri}", requestUri);
            return await ExecuteQueryAsync(async httpClient =>
            {
                using var response = await httpClient.DeleteAsync(requestUri, _cancellationTokenSource.Token).ConfigureAwait(false);
                return await GetResponseOrRaiseException<TResult>(response);
            }, true, true);
        }
        catch (Exception e)
        {
            _logger?.LogError(e, "HTTP DELETE Fehler {uri}: {error}", requestUri, e.Message);
            throw;
        }
    }
    
    private async Task<TResult> GetAsync<TResult>(bool needAuthentication, string uri, params string[] uriParameters)
    {
        string requestUri = Path.Combine(BaseUrl, uri);
        try
        {
            // Appends path segments, not a query string.
            requestUri = BuildGetParameters(uriParameters, requestUri);

            _logger?.LogDebug("GET {uri}", requestUri);
            return await ExecuteQueryAsync(async httpClient =>
            {
                return await GetResponseOrRaiseException<TResult>(
                    await httpClient.GetAsync(requestUri, _cancellationTokenSource.Token).ConfigureAwait(false));
            }, needAuthentication, true);
        }
        catch (Exception e)
        {
            _logger?.LogError(e, "HTTP GET Fehler {uri}: {error}", requestUri, e.Message);
            throw;
        }
    }
    
    private async Task<Stream> GetStreamAsync(bool needAuthentication, string uri, params string[] uriParameters)
    {
        string requestUri = Path.Combine(BaseUrl, uri);
        try
        {
            requestUri = BuildGetParameters(uriParameters, requestUri);

            _logger?.LogDebug("GET {uri}", requestUri);
            return await ExecuteQueryAsync(async httpClient =>
            {
                // The response is not disposed here, so the content stream returned by
                // GetStreamResponseOrRaiseException stays readable; disposing it is left to the
                // caller.
                return await GetStreamResponseOrRaiseException(
                    await httpClient.GetAsync(requestUri, _cancellationTokenSource.Token).ConfigureAwait(false));
            }, needAuthentication, true);
        }
        catch (Exception e)
        {
            _logger?.LogError(e, "HTTP GET Fehler {uri}: {error}", requestUri, e.Message);
            throw;
        }
    }

    private static string BuildGetParameters(string[] uriParameters, string requestUri)
    {
        // Parameters 42 and orders are joined as 42/orders and combined onto the URI; an empty
        // array yields an empty string and leaves requestUri unchanged.
        string parameterStr = string.Join("/", uriParameters);
        if (!string.IsNullOrEmpty(parameterStr))
        {
            requestUri = Path.Combine(requestUri, parameterStr);
        }

        return requestUri;
    }

    protected abstract Task DoLoginAsync();
    
    #endregion

    /// <summary>
    /// A call that throws UnauthorizedAccessException, or an authenticated call answered with 401,
    /// triggers DoLoginAsync and one more attempt
    /// with allowRetry false, so a second failure propagates instead of looping.
    /// </summary>
    private async Task<TResult> ExecuteQueryAsync<TResult>(Func<HttpClient, Task<TResult>> query, bool needAuthentication, bool allowRetry = true)
    {
        // A new client per attempt, so the retry in the catch below gets a fresh client whose
        // header reflects _bearerToken as DoLoginAsync left it.
        var httpClient = _httpClientFactory.CreateClient();
        
        try
        {
            SetTimeoutAndAuthentication(httpClient, needAuthentication);
            // Exceptions the filter below does not match, such as timeouts or non-401
            // RestExceptions, propagate without re-login.
            return await query.Invoke(httpClient);
        }
        catch (Exception e) when (allowRetry && (e is UnauthorizedAccessException
                                                 || (needAuthentication && e is RestException { StatusCode: HttpStatusCode.Unauthorized })))
        {
            _logger?.LogDebug("UnauthorizedAccessException: try once to authenticate again...");
            // The retry only carries a new token if the subclass stores it in _bearerToken, since
            // SetTimeoutAndAuthentication reads nothing else.
            await DoLoginAsync();
            return await ExecuteQueryAsync(query, needAuthentication, false);
        }
    }
    
    /// <summary>
    /// Checks the status first, then requires application/octet-stream; a 200 answered with
    /// application/json throws RestException Wrong Media Type carrying status 200.
    /// </summary>
    public static async Task<Stream> GetStreamResponseOrRaiseException(HttpResponseMessage response)
    {
        try
        {
            await RaiseExceptionIfWrongResponseStatus(response);
            RaiseExceptionIfWrongContentType(response);
            
            return await response.Content.ReadAsStreamAsync();
        }
        catch (RestException)
        {
            // Rethrown unchanged so status codes from the checks survive; anything else, such as a
            // failed stream read, becomes a RestException without StatusCode.
            throw;
        }
        catch (Exception e)
        {
            throw new RestException("Fehler bei HttpRequest: " + e.Message);
        }
    }

    private static void RaiseExceptionIfWrongContentType(HttpResponseMessage response)
    {
        // Compares the media type only, so parameters such as charset are ignored; a missing
        // Content-Type header also fails.
        if (response.Content.Headers.ContentType?.MediaType != "application/octet-stream")
        {
            throw new RestException("Wrong Media Type", response.StatusCode);
        }
    }

    private static async Task RaiseExceptionIfWrongResponseStatus(HttpResponseMessage response)
    {
        if (!response.IsSuccessStatusCode)
        {
            // The body is read before the media type is checked so it can serve as the fallback
            // message.
            string strErrorResult = await response.Content.ReadAsStringAsync();
            if (response.Content.Headers.ContentType?.MediaType == "application/json")
            {
                try
                {
                    // The RestException thrown inside this try is not a JsonException, so it
                    // escapes the catch below; a body that deserializes to null or fails to parse
                    // falls through to the plain-text throw.
                    var jsonResult = JsonConvert.DeserializeObject<ErrorResponse>(strErrorResult);
                    if (jsonResult != null)
                    {
                        throw new RestException(jsonResult.Message, response.StatusCode);
                    }
                }
                catch (JsonException)
                {
                    // swallow - fall through with plain text error
                }
            }
            // A 404 with text/plain body not found becomes RestException with message not found
            // and StatusCode NotFound.
            throw new RestException(strErrorResult, response.StatusCode);
        }
    }

    public static async Task<TResult> GetResponseOrRaiseException<TResult>(HttpResponseMessage response)
    {
        try
        {
            await RaiseExceptionIfWrongResponseStatus(response);
            
            string strResult = await response.Content.ReadAsStringAsync();

            // String results skip JSON parsing, so the raw body is returned even when it is quoted
            // JSON text.
            if (typeof(string) == typeof(TResult))
            {
                return (TResult) Convert.ChangeType(strResult, typeof(string));
            }
            
            // A parse failure lands in the generic catch and becomes a RestException without
            // StatusCode, so it never triggers the 401 re-login.
            TResult? result = JsonConvert.DeserializeObject<TResult>(strResult);
            return result;
        }
        catch (RestException)
        {
            throw;
        }
        catch (Exception e)
        {
            throw new RestException("Fehler bei HttpRequest: " + e.Message);
        }
    }

    public static string ToUrlFormat(DateTime dateTime)
    {
        // Round-trip ISO 8601 with seven fractional digits; the suffix follows Kind: Z for Utc, an
        // offset for Local, none for Unspecified.
        return dateTime.ToString("o", CultureInfo.InvariantCulture);
    }

    public void ResetAuthentication()
    {
        // IsAuthenticated then returns false, and authenticated requests go out without an
        // Authorization header until a new token is set.
        _bearerToken = null;
    }

    public bool IsAuthenticated()
    {
        // Judges only the token's expiry, not its signature or issuer.
        return IsJwtTokenExpirationOk(_bearerToken);
    }

    public static bool IsJwtTokenExpirationOk(string jwtToken)
    {
        if (string.IsNullOrWhiteSpace(jwtToken))
        {
            return false;
        }

        try
        {
            // ValidTo is DateTime.MinValue when the token has no exp claim, which reads as
            // expired; a token expiring 20 seconds from now also returns false because of the
            // 30-second margin.
            DateTime expiration = new JwtSecurityToken(jwtToken).ValidTo;
            var now = DateTime.UtcNow;

            // test for 30 seconds in the future, to safely authorize the upcoming API call
            return expiration > now.AddSeconds(30);
        }
        catch (Exception)
        {
            // Token unparsable (wrong format, etc), so we want to reauth.
            return false;
        }
    }

    private void SetTimeoutAndAuthentication(HttpClient httpClient, bool needAuthentication)
    {
        // Set only when it differs, as with the 100-second HttpClient default against the
        // configured 20.
        if (httpClient.Timeout.TotalSeconds != RequestTimeoutInSeconds)
        {
            httpClient.Timeout = TimeSpan.FromSeconds(RequestTimeoutInSeconds);
        }
        
        // With no token the request is sent without an Authorization header; a resulting 401
        // triggers re-login when the request needs authentication.
        if (needAuthentication && !string.IsNullOrWhiteSpace(_bearerToken))
        {
            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", _bearerToken);
        }
    }
}

/// <summary>
/// StatusCode stays null when the failure did not come from an HTTP status, as with parse errors;
/// the re-login filter matches only 401.
/// </summary>
public class RestException : Exception
{
    public RestException(string message, HttpStatusCode statusCode) : base(message)
    {
        StatusCode = statusCode;
    }

    public RestException(string message) : base(message)
    {
    }

    public HttpStatusCode? StatusCode { get; }
}
