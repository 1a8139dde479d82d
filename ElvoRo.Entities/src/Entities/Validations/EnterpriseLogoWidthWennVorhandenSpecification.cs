/*
 * Sets the logo-width rule to the range 600 to 900 through IntRangeWennGefuelltSpecification and
 * gives it a German error message.
 */
using ElvoRo.Validation;
using ElvoRo.Validation.CommonSpecifications;
using Entity = ElvoRo.Entities;

namespace ElvoRo.Entities.Validations
{
    public class EnterpriseLogoWidthWennVorhandenSpecification : IntRangeWennGefuelltSpecification
    {

        public EnterpriseLogoWidthWennVorhandenSpecification() : base(600, 900) { }
        public override ErrorList GetBrokenRuleMessages()
        {
            // MinValue and MaxValue come from the base class, so the message follows the
            // constructor arguments and reads 600 and 900. The key EnterpriseEntity.Image is built
            // with nameof, so renaming that class or property keeps it in step.
            return new ErrorList(new ValidationError($"Die Breite des Bildes sollte zwischen {MinValue}px & {MaxValue}px liegen.",
                                                     nameof(Entity.EnterpriseEntity) +
                                                     "."                             +
                                                     nameof(Entity.EnterpriseEntity.Image)));
        }

    }
}
