namespace EZCAClient.Models
{
    /// <summary>
    /// A call's outcome: whether it succeeded, and the response body.
    /// </summary>
    public record APIResultModel(bool Success, string Message);

    /// <summary>
    /// A CA that can issue certificates.
    /// </summary>
    public record AvailableCAModel(string CAID);

    /// <summary>
    /// A directory object, a domain's owner or requester.
    /// </summary>
    public record AADObjectModel(string ObjectId);
}
