namespace EZCAClient.Services
{
    using EZCAClient.Models;
    using System.Net.Http;
    using System.Threading.Tasks;


    /// <summary>
    /// Contract for sending a JSON payload to the certificate authority's web API with a bearer
    /// token; the caller chooses the HTTP method, and the response comes back as an APIResultModel.
    /// </summary>
    public interface IHttpClientService
    {
        /// <summary>
        /// Executes a generic API call with the specified URL, JSON payload, bearer token, and HTTP method.
        /// </summary>
        /// <param name="url">The URL of the API endpoint.</param>
        /// <param name="jsonPayload">The JSON payload to be sent with the request.</param>
        /// <param name="token">The bearer token for authorization.</param>
        /// <param name="httpMethod">The HTTP method to be used for the request.</param>
        /// <returns>
        /// The response from the API.
        /// </returns>
        Task<APIResultModel> CallGenericAsync(string url, string jsonPayload, string token, HttpMethod httpMethod);
    }
}
