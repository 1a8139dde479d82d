/*
 * Requires at least 9 characters after trimming for the header color, which is a # plus eight hex
 * digits. Null or whitespace-only values fail. The message reads MinLength, so it follows the base
 * argument.
 */
using ElvoRo.Validation;
using ElvoRo.Validation.CommonSpecifications;

namespace ElvoRo.Entities.Validations
{
    public class EnterpriseHeaderTitleBackgroundColorCodeVorhandenSpecification : StringGefuelltSpecification
    {
        public EnterpriseHeaderTitleBackgroundColorCodeVorhandenSpecification() : base(9) { }

        public override ErrorList GetBrokenRuleMessages()
        {
            return new ErrorList(
                new ValidationError(
                    $"Es muss ein Farbwert für das Header-Overlay angegeben werden, der mindestens {MinLength} Zeichen lang ist.",
                    nameof(EnterpriseEntity) + "." + nameof(EnterpriseEntity.HeaderTitleBackgroundColorCode)));
        }
    }
}
