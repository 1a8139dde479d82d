/*
 * Rejects logo byte arrays above a fixed size limit and reports the failure against
 * EnterpriseEntity.Image.
 */
using ElvoRo.Validation;

namespace ElvoRo.Entities.Validations
{
    public class EnterpriseLogoFileSizeSpecification : ISpecification<byte[]>
    {
        public EnterpriseLogoFileSizeSpecification()
        {
            // Die Grenze ist hier fest hinterlegt und hängt nicht von der Server-Konfiguration ab.
            MaxFileSizeInKiloByte = 250;
            // 250 × 1024 gives 256000 bytes, and the check is inclusive: exactly 256000 bytes
            // passes, 256001 fails. The kilobyte value is also used in the message.
            MaxFileSizeInByte = 1024 * MaxFileSizeInKiloByte;
        }

        private byte MaxFileSizeInKiloByte { get; }

        private int MaxFileSizeInByte { get; }

        public bool IsSatisfiedBy(byte[] value)
        {
            return value.Length <= MaxFileSizeInByte;
        }

        public ErrorList GetBrokenRuleMessages()
        {
            return new ErrorList(
                new ValidationError(
                    $"Die Dateigröße des Logos darf maximal {MaxFileSizeInKiloByte}KB betragen.",
                    nameof(EnterpriseEntity) + "." + nameof(EnterpriseEntity.Image)));

        }
    }
}
