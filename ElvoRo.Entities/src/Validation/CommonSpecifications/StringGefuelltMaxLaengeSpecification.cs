/*
 * Base spec that limits a string to MaxLength characters, where MaxLength is a byte with a default
 * of 1. Null or empty strings pass, and the length is measured without trimming.
 */
namespace ElvoRo.Validation.CommonSpecifications
{
    public abstract class StringGefuelltMaxLaengeSpecification : ISpecification<string>
    {
        public abstract ErrorList GetBrokenRuleMessages();

        protected StringGefuelltMaxLaengeSpecification(byte maxLength = 1) => MaxLength = maxLength;

        public byte MaxLength { get; }

        public bool IsSatisfiedBy(string content) => string.IsNullOrEmpty(content) || content.Length <= MaxLength;
    }
}
