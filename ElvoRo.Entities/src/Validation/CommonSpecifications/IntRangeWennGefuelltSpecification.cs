/*
 * Base spec for an optional integer that must lie in an inclusive range, which the derived class's
 * constructor sets.
 */
namespace ElvoRo.Validation.CommonSpecifications
{
    public abstract class IntRangeWennGefuelltSpecification : ISpecification<int?>
    {
        public abstract ErrorList GetBrokenRuleMessages();

        protected IntRangeWennGefuelltSpecification(int minValue, int maxValue)
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }

        public int MinValue { get; }

        public int MaxValue { get; }

        public bool IsSatisfiedBy(int? value)
        {
            // A null value passes. Otherwise both bounds are inclusive: with 100 and 900, the
            // values 100 and 900 pass, while 99 and 901 fail.
            if (value.HasValue == false)
                return true;

            if (value.Value < MinValue || value.Value > MaxValue)
                return false;

            return true;
        }
    }
}
