/*
 * Checks a logo height only when the image type is Png. Both the check and its error message come
 * from a new EnterpriseLogoHeightWennVorhandenSpecification, so this class adds only the type
 * condition.
 */
using System;
using ElvoRo.Entities.SubEntities;
using ElvoRo.Validation;

namespace ElvoRo.Entities.Validations
{
    public class EnterpriseLogoPNGHeightWennVorhandenSpecification : ISpecification<Tuple<int?, ImageType?>>
    {
        public EnterpriseLogoPNGHeightWennVorhandenSpecification()
        {
        }

        public bool IsSatisfiedBy(Tuple<int?, ImageType?> value)
        {
            (int? Height, ImageType? ImageType) = value;

            // A null ImageType is not equal to Png, so a missing type returns true without the
            // height ever being checked.
            if (!(ImageType == SubEntities.ImageType.Png))
            {
                return true;
            }
            return new EnterpriseLogoHeightWennVorhandenSpecification().IsSatisfiedBy(Height);
        }

        public ErrorList GetBrokenRuleMessages()
        {
            return new EnterpriseLogoHeightWennVorhandenSpecification().GetBrokenRuleMessages();
        }
    }
}
