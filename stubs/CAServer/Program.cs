// Stand-in for the CA's web API, which can't be had here: it does the CA's work in memory.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

CAServer.Create(args).Run();

public record CARequest(string CAID, string Domain, string Csr, string SubjectName, int CertificateValidityDays, string Thumbprint);

public static class CAServer
{
    public static WebApplication Create(string[] args)
    {
        var app = WebApplication.Create(args);
        var caid = Guid.NewGuid().ToString();
        var signer = X509SignatureGenerator.CreateForRSA(RSA.Create(), RSASignaturePadding.Pkcs1);
        var domains = new ConcurrentDictionary<string, bool>();
        var issued = new ConcurrentDictionary<string, CARequest>();
        IResult Issue(CARequest r)
        {
            var key = CertificateRequest.LoadSigningRequestPem(r.Csr, HashAlgorithmName.SHA256).PublicKey;
            var now = DateTimeOffset.UtcNow;
            using var cert = new CertificateRequest(new X500DistinguishedName(r.SubjectName), key, HashAlgorithmName.SHA256)
                .Create(new X500DistinguishedName("CN=Stand-in CA"), signer, now, now.AddDays(r.CertificateValidityDays), RandomNumberGenerator.GetBytes(8));
            issued[cert.Thumbprint] = r;
            return Results.Text(cert.ExportCertificatePem());
        }
        var api = app.MapGroup("/api/CA");
        api.MapGet("GetAvailableCAs", () => new[] { new { caid } });
        api.MapPost("RegisterDomain", (CARequest r) => r.CAID == caid && domains.TryAdd(r.Domain, true) ? Results.Ok() : Results.BadRequest());
        api.MapPost("RequestCertificate", Issue);
        api.MapPost("RequestDCCertificate", Issue);
        api.MapPost("RenewCertificate", (CARequest r) => issued.TryRemove(r.Thumbprint, out var old) ? Issue(old with { Csr = r.Csr }) : Results.NotFound());
        api.MapPost("RevokeCertificate", (CARequest r) => issued.TryRemove(r.Thumbprint, out _) ? Results.Ok() : Results.NotFound());
        return app;
    }
}
