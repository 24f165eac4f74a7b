namespace EZCAClient.Managers
{
    using EZCAClient.Models;
    using System.Collections.Generic;
    using System.Security.Cryptography.X509Certificates;
    using System.Threading.Tasks;


    /// <summary>
    /// This interface defines the contract for interacting with the EZCA  client.
    /// </summary>
    public interface IEZCAClient
    {
        /// <summary>
        /// Renews a certificate using the provided certificate and CSR.
        /// </summary>
        /// <param name="cert">The certificate to be renewed.</param>
        /// <param name="csr">The CSR for the renewed certificate.</param>
        /// <returns>
        /// The renewed certificate.
        /// </returns>
        Task<string> RenewCertificateAsync(X509Certificate2 cert, string csr);

        /// <summary>
        /// Revokes the specified certificate.
        /// </summary>
        /// <param name="cert">The certificate to revoke.</param>
        Task RevokeCertificateAsync(X509Certificate2 cert);

        /// <summary>
        /// Returns a list of available Certificate Authorities that can be used for certificate issuance
        /// </summary>
        Task<AvailableCAModel[]> GetAvailableCAsAsync();

        /// <summary>
        /// Issues new certificate.
        /// </summary>
        /// <param name="ca">CA</param>
        /// <param name="domain">Target Domain</param>
        /// <param name="certificateValidityDays">Certificate Validity Days</param>
        /// <returns>
        /// The issued certificate.
        /// </returns>
        Task<X509Certificate2> RequestCertificateAsync(AvailableCAModel ca, string domain, int certificateValidityDays);

        /// <summary>
        /// Issues new certificate.
        /// </summary>
        /// <param name="ca">CA</param>
        /// <param name="csr">Certificate Signing Request</param>
        /// <param name="subjectName">Certificate SubjectName</param>
        /// <param name="certificateValidityDays">Certificate Validity Days</param>
        /// <returns>
        /// The issued certificate.
        /// </returns>
        Task<X509Certificate2> RequestCertificateAsync(AvailableCAModel ca, string csr, string subjectName, int certificateValidityDays);

        /// <summary>
        /// Issues new DomainController certificate.
        /// </summary>
        /// <param name="ca">CA</param>
        /// <param name="csr">Certificate Signing Request</param>
        /// <param name="subjectName">Certificate SubjectName</param>
        /// <param name="dnsName">Certificate DNS Name</param>
        /// <param name="certificateValidityDays">Certificate Validity Days</param>
        /// <param name="ekus">Certificate Enhanced Key Usages</param>
        /// <param name="dcGuid">Domain controller GUID</param>
        /// <returns>
        /// The issued certificate.
        /// </returns>
        Task<X509Certificate2> RequestDCCertificateAsync(AvailableCAModel ca, string csr, string subjectName, string dnsName, int certificateValidityDays, List<string> ekus, string dcGuid = "");

        /// <summary>
        /// Registers a new domain.
        /// </summary>
        /// <param name="ca">CA</param>
        /// <param name="domain">Target Domain</param>
        /// <param name="owners">List of Owners</param>
        /// <param name="requesters">List of Requesters</param>
        Task<APIResultModel> RegisterDomainAsync(AvailableCAModel ca, string domain, List<AADObjectModel> owners = null, List<AADObjectModel> requesters = null);
    }
}
