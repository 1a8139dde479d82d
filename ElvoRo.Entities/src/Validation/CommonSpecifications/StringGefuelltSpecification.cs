/*
 * Base spec that requires a non-blank string whose trimmed length reaches MinLength. With a
 * minimum of 4, " #FFF " passes, while "#FF" and null fail.
 */
namespace ElvoRo.Validation.CommonSpecifications
{
    public abstract class StringGefuelltSpecification : ISpecification<string>
    {
        public abstract ErrorList GetBrokenRuleMessages();

        protected StringGefuelltSpecification(byte minLength = 1) => MinLength = minLength;

        public byte MinLength { get; }

        public bool IsSatisfiedBy(string content) => string.IsNullOrWhiteSpace(content) == false && content.Trim().Length >= MinLength;
    }
}
