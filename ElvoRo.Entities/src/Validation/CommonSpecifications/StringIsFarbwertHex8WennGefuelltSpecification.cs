/*
 * Accepts null, the empty string, or a # followed by exactly eight hex digits in either case.
 * Surrounding spaces or a missing # cause a failure.
 */
using System.Text.RegularExpressions;

namespace ElvoRo.Validation.CommonSpecifications
{
    public abstract class StringIsFarbwertHex8WennGefuelltSpecification : ISpecification<string>
    {
        public abstract ErrorList GetBrokenRuleMessages();

        public bool IsSatisfiedBy(string content) => string.IsNullOrEmpty(content) || Regex.IsMatch(content, "^#([A-Fa-f0-9]{8})$");
    }
}
