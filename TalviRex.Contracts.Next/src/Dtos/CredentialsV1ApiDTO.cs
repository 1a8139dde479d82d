/*
 * Carries three strings for a QR code credential, two Base64 values and a PIN, all null until set.
 */
namespace TalviRex.Contracts.Next.Dtos
{
    public class CredentialsV1ApiDTO
    {
        public string QrCodePngBase64 { get; set; }

        public string QrCodeBase64 { get; set; }

        public string QrCodePin { get; set; }
    }
}
