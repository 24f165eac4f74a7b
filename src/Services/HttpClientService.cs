/*
 * Performs one HTTP call with a bearer token and an optional JSON body. It reports the status as a
 * success flag plus the body text and does not throw on an error status.
 */
namespace EZCAClient.Services
{
    using EZCAClient.Models;
    using System.Net.Http.Headers;


    /// <summary>
    /// Sends each call to the CA's web API over one shared HttpClient.
    /// </summary>
    public class HttpClientService : IHttpClientService
    {
        /// <summary>
        /// Static, so every instance shares one client and its pooled connections.
        /// </summary>
        private static readonly HttpClient Client = new();

        public async Task<APIResultModel> CallGenericAsync(string url, string jsonPayload, string token, HttpMethod httpMethod)
        {
            using var request = new HttpRequestMessage(httpMethod, url);
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            // A null payload sends no content, as GET calls need.
            request.Content = jsonPayload == null ? null : new StringContent(jsonPayload, null, "application/json");
            using var response = await Client.SendAsync(request);
            // The body is read whatever the status, so error text reaches the caller.
            return new(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
        }
    }
}
