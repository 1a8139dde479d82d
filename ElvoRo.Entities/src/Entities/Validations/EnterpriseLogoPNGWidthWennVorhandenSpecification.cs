/*
 * Checks a logo width only when the image type is Png. Every other type, including null, returns
 * true, and the error message is the one from the width rule.
 */
using System;
using ElvoRo.Entities.SubEntities;
using ElvoRo.Validation;

namespace ElvoRo.Entities.Validations
{
    public class EnterpriseLogoPNGWidthWennVorhandenSpecification : ISpecification<Tuple<int?, ImageType?>>
    {
        public EnterpriseLogoPNGWidthWennVorhandenSpecification()
        {
        }

        public bool IsSatisfiedBy(Tuple<int?, ImageType?> value)
        {
            (int? Width, ImageType? ImageType) = value;

            if (!(ImageType == SubEntities.ImageType.Png))
            {
                return true;
            }
            // The width rule extends IntRangeWennGefuelltSpecification with the range 600 to 900.
            // For example, a Png at width 500 is passed to that rule, while a Svg at width 500
            // already returned true above.
            return new EnterpriseLogoWidthWennVorhandenSpecification().IsSatisfiedBy(Width);
        }
        
        public ErrorList GetBrokenRuleMessages()
        {
            return new EnterpriseLogoWidthWennVorhandenSpecification().GetBrokenRuleMessages();
        }
    }
}
