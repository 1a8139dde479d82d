/*
 * Supplies the message for a header color that fails the inherited eight-digit hex check. Null or
 * empty input passes that check, so only the presence spec reports a missing value.
 */
using ElvoRo.Validation;
using ElvoRo.Validation.CommonSpecifications;

namespace ElvoRo.Entities.Validations
{
    public class EnterpriseHeaderTitleBackgroundColorCodeIsHex8WennGefuelltSpecification : StringIsFarbwertHex8WennGefuelltSpecification
    {
        public override ErrorList GetBrokenRuleMessages()
        {
            return new ErrorList(
                new ValidationError(
                    $"Der Wert für das Header-Overlay ist kein gültiger Hexadezimal-8-Wert.",
                    nameof(EnterpriseEntity) + "." + nameof(EnterpriseEntity.HeaderTitleBackgroundColorCode)));
        }
    }
}
