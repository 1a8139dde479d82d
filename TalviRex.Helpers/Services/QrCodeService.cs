using TalviRex.Helpers.Interfaces;

namespace TalviRex.Helpers.Services;

/// <summary>
/// A V2 QR code's text is "ipnqrcodeV2;" followed by the registration token encrypted with the
/// PIN (ISimpleEncryptionV2Service); the code itself carries that text as base64.
/// </summary>
public class QrCodeService(ISimpleEncryptionV2Service simpleEncryptionService) : IQrCodeService
{
    public const string Prefix = "ipnqrcodeV2;";

    private readonly ISimpleEncryptionV2Service _simpleEncryptionService = simpleEncryptionService;

    public string GetRegistrationTokenFromUtf8QrCode(string qrCodeUtf8, string pin)
        => _simpleEncryptionService.Decrypt(RemovePrefix(qrCodeUtf8), pin);

    /// <summary>
    /// The text a shop hands over in the code: the registration token encrypted with the PIN.
    /// </summary>
    public string CreateUtf8QrCode(string registrationToken, string pin)
        => Prefix + _simpleEncryptionService.Encrypt(registrationToken, pin);

    /// <summary>
    /// Text without the prefix is returned unchanged.
    /// </summary>
    public string RemovePrefix(string qrCodeUtf8)
        => qrCodeUtf8.StartsWith(Prefix, StringComparison.Ordinal) ? qrCodeUtf8[Prefix.Length..] : qrCodeUtf8;
}
