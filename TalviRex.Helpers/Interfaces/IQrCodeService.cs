namespace TalviRex.Helpers.Interfaces;

/// <summary>
/// Reads the registration token out of the text of a V2 QR code with the PIN handed out with it.
/// </summary>
public interface IQrCodeService
{
    /// <summary>
    /// Throws when the text is no V2 code or the PIN does not open it.
    /// </summary>
    string GetRegistrationTokenFromUtf8QrCode(string qrCodeUtf8, string pin);

    string RemovePrefix(string qrCodeUtf8);
}
