/*
 * Requires at least 4 characters after trimming for the button/icon color, which is the length of
 * the shortest accepted hex form, such as #FFF. The message reads MinLength, so changing the base
 * argument also changes the text.
 */
using ElvoRo.Validation;
using ElvoRo.Validation.CommonSpecifications;

namespace ElvoRo.Entities.Validations
{
    public class EnterpriseButtonAndIconColorCodeVorhandenSpecification : StringGefuelltSpecification
    {
        public EnterpriseButtonAndIconColorCodeVorhandenSpecification() : base(4) { }

        public override ErrorList GetBrokenRuleMessages()
        {
            return new ErrorList(
                new ValidationError(
                    $"Es muss ein Farbwert für die Buttons/Icons angegeben werden, der mindestens {MinLength} Zeichen lang ist.",
                    nameof(EnterpriseEntity) + "." + nameof(EnterpriseEntity.ButtonAndIconColorCode)));
        }
    }
}
