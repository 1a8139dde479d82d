using ElvoRo.Validation;
using ElvoRo.Validation.CommonSpecifications;

namespace ElvoRo.Entities.Validations
{
    /// <summary>
    /// Die Höhe des Logos muss, wenn angegeben, zwischen 100px und 900px liegen.
    /// </summary>
    public class EnterpriseLogoHeightWennVorhandenSpecification : IntRangeWennGefuelltSpecification
    {
        /// <summary>
        /// Both bounds are inclusive and null passes.
        /// </summary>
        public EnterpriseLogoHeightWennVorhandenSpecification() : base(100, 900) { }

        /// <summary>
        /// Reported against Image, not a height property.
        /// </summary>
        public override ErrorList GetBrokenRuleMessages()
        {
            return new ErrorList(
                new ValidationError(
                    $"Die Höhe des Bildes sollte zwischen {MinValue}px & {MaxValue}px liegen.",
                    nameof(EnterpriseEntity) + "." + nameof(EnterpriseEntity.Image)));
        }
    }
}
