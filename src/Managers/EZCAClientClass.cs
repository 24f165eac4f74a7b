/*
 * Wraps the CA's web API as typed async methods. Every call goes through SendAsync, which builds
 * the URL from baseUrl and the action name, awaits getToken on each call, and sends a null body as
 * a GET and any other body as a POST of web-style JSON. CallAsync turns a failed result into an
 * HttpRequestException. RegisterDomainAsync instead returns the raw result for the caller to
 * check. Certificate methods parse the PEM text that comes back.
 */
namespace EZCAClient.Managers
{
    using EZCAClient.Models;
    using EZCAClient.Services;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Text.Json;


    /// <summary>
    /// Calls the CA's web API through an IHttpClientService, with a bearer token from getToken.
    /// </summary>
    public class EZCAClientClass(IHttpClientService httpClientService, string baseUrl, Func<Task<string>> getToken) : IEZCAClient
    {
        /// <summary>
        /// JsonSerializerOptions.Web gives camelCase names, so an anonymous member such as
        /// Thumbprint is sent as "thumbprint".
        /// </summary>
        private async Task<APIResultModel> SendAsync(string action, object body) => await httpClientService.CallGenericAsync(
            $"{baseUrl}/api/CA/{action}", body == null ? null : JsonSerializer.Serialize(body, JsonSerializerOptions.Web), await getToken(), body == null ? HttpMethod.Get : HttpMethod.Post);

        private async Task<string> CallAsync(string action, object body = null)
        {
            var result = await SendAsync(action, body);
            // On success the response body is the result. On failure it becomes the exception
            // message; a repeated revoke in the tests takes this path.
            return result.Success ? result.Message : throw new HttpRequestException(result.Message);
        }

        /// <summary>
        /// Returns the renewed certificate as raw response text without parsing it; callers parse
        /// it with CreateFromPem.
        /// </summary>
        public Task<string> RenewCertificateAsync(X509Certificate2 cert, string csr) => CallAsync("RenewCertificate", new { cert.Thumbprint, csr });

        /// <summary>
        /// The response text is dropped, so only the exception on failure reaches the caller.
        /// </summary>
        public Task RevokeCertificateAsync(X509Certificate2 cert) => CallAsync("RevokeCertificate", new { cert.Thumbprint });

        public async Task<AvailableCAModel[]> GetAvailableCAsAsync() => JsonSerializer.Deserialize<AvailableCAModel[]>(await CallAsync("GetAvailableCAs"), JsonSerializerOptions.Web);

        public async Task<X509Certificate2> RequestCertificateAsync(AvailableCAModel ca, string domain, int certificateValidityDays)
        {
            // The key pair is made here and only the CSR is sent, so the private key stays in this
            // process.
            var (key, subject) = (RSA.Create(), "CN=" + domain);
            var csr = new CertificateRequest(subject, key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1).CreateSigningRequestPem();
            // The certificate parsed from PEM has no private key. CopyWithPrivateKey returns a new
            // certificate that has one, and the key-less copy is disposed on exit.
            using var cert = await RequestCertificateAsync(ca, csr, subject, certificateValidityDays);
            return cert.CopyWithPrivateKey(key);
        }

        public async Task<X509Certificate2> RequestCertificateAsync(AvailableCAModel ca, string csr, string subjectName, int certificateValidityDays) =>
            X509Certificate2.CreateFromPem(await CallAsync("RequestCertificate", new { ca.CAID, csr, subjectName, certificateValidityDays }));

        public async Task<X509Certificate2> RequestDCCertificateAsync(AvailableCAModel ca, string csr, string subjectName, string dnsName, int certificateValidityDays, List<string> ekus, string dcGuid = "") =>
            X509Certificate2.CreateFromPem(await CallAsync("RequestDCCertificate", new { ca.CAID, csr, subjectName, certificateValidityDays, dnsName, ekus, dcGuid }));

        /// <summary>
        /// A failure such as a duplicate domain comes back as Success false and is not thrown.
        /// </summary>
        public Task<APIResultModel> RegisterDomainAsync(AvailableCAModel ca, string domain, List<AADObjectModel> owners = null, List<AADObjectModel> requesters = null) =>
            SendAsync("RegisterDomain", new { ca.CAID, domain, owners, requesters });
    }
}
