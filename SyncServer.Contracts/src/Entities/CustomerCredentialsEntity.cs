using Common.Interfaces;

namespace SyncServer.Contracts.Entities;

/// <summary>
/// A customer's credentials as the shop hands them over (QR code and PIN) with the customer's
/// RSA key pair. Stored in the V1 database (table CustomerCredentials).
/// </summary>
public class CustomerCredentialsEntity : IEntityBase
{
    public Guid Id { get; set; }

    public Guid UserId { get; set; }

    public string QrCode { get; set; }

    public string QrCodePin { get; set; }

    public Guid PublicKeyId { get; set; }

    public string PublicRsaKey { get; set; }

    public string PrivateRsaKey { get; set; }
}
