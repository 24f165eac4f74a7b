using EZCAClient.Managers;
using EZCAClient.Services;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Xunit;

public class EZCAClientTests
{
    [Fact]
    public async Task EveryJobRunsAgainstTheStandInCA()
    {
        await using var app = CAServer.Create(["--urls", "http://127.0.0.1:0"]);
        await app.StartAsync();
        var client = new EZCAClientClass(new HttpClientService(), app.Urls.First(), () => Task.FromResult("token"));
        var ca = Assert.Single(await client.GetAvailableCAsAsync());
        Assert.True((await client.RegisterDomainAsync(ca, "example.test")).Success);
        // Registering the same domain again gives Success false, not an exception.
        Assert.False((await client.RegisterDomainAsync(ca, "example.test")).Success);
        var cert = await client.RequestCertificateAsync(ca, "example.test", 30);
        Assert.Equal("CN=example.test", cert.Subject);
        // 30 validity days give NotAfter minus NotBefore of exactly 30.
        Assert.Equal(30, (cert.NotAfter - cert.NotBefore).TotalDays);
        Assert.True(cert.HasPrivateKey);
        var csr = new CertificateRequest("CN=dc", RSA.Create(), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1).CreateSigningRequestPem();
        var dc = await client.RequestDCCertificateAsync(ca, csr, "CN=dc", "dc.example.test", 7, ["1.3.6.1.5.5.7.3.1"]);
        Assert.Equal("CN=dc", dc.Subject);
        // Renewal looks up the stored request for cert's thumbprint and issues with the dc CSR, so
        // the subject stays CN=example.test.
        var renewed = X509Certificate2.CreateFromPem(await client.RenewCertificateAsync(cert, csr));
        Assert.Equal(cert.Subject, renewed.Subject);
        await client.RevokeCertificateAsync(renewed);
        // The first revoke removed the thumbprint, so the second fails and CallAsync throws.
        await Assert.ThrowsAsync<HttpRequestException>(() => client.RevokeCertificateAsync(renewed));
    }
}
