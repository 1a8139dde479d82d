/*
 * Supplies the error message and member name for a button/icon color that fails the inherited hex
 * check. Null or empty values pass that check, so only the presence spec reports a missing value.
 */
using ElvoRo.Validation;
using ElvoRo.Validation.CommonSpecifications;

namespace ElvoRo.Entities.Validations
{
    public class EnterpriseButtonAndIconColorCodeIsHexWennGefuelltSpecification : StringIsFarbwertHexWennGefuelltSpecification
    {
        public override ErrorList GetBrokenRuleMessages()
        {
            return new ErrorList(
                new ValidationError(
                    "Der Wert für die Buttons/Icons ist kein gültiger Hexadezimal-Wert.",
                    nameof(EnterpriseEntity) + "." + nameof(EnterpriseEntity.ButtonAndIconColorCode)));
        }
    }
}
