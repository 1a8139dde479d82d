/*
 * Accepts null, the empty string, or a # followed by three or six hex digits. #FFF and #00ff00
 * pass; #FFFF and FFFFFF fail.
 */
using System.Text.RegularExpressions;

namespace ElvoRo.Validation.CommonSpecifications
{
    public abstract class StringIsFarbwertHexWennGefuelltSpecification : ISpecification<string>
    {
        public abstract ErrorList GetBrokenRuleMessages();

        public bool IsSatisfiedBy(string content) => string.IsNullOrEmpty(content) || Regex.IsMatch(content, "^#([A-Fa-f0-9]{6}|[A-Fa-f0-9]{3})$");
    }
}
