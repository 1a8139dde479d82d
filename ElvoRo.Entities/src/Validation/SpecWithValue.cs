/*
 * Binds a specification to the value it checks, so SpecHelper can evaluate specs for different
 * value types through one interface. The value is captured when the object is built, and the spec
 * runs only when IsSatisfiedBy is called.
 */
using System;

namespace ElvoRo.Validation
{
    public class SpecWithValue<T> : ISpecWithValue
    {
        private readonly Func<ErrorList> _getBrokenRuleMessages;
        private readonly Func<bool> _isSatisfiedBy;

        public SpecWithValue(ISpecification<T> spec, T value, string brokenRuleMessage = null)
        {
            // A non-blank brokenRuleMessage replaces the spec's own messages and is formatted with
            // the value as {0}. For example, "{0} is invalid" with the value 5 gives "5 is
            // invalid".
            if (string.IsNullOrWhiteSpace(brokenRuleMessage))
                _getBrokenRuleMessages = spec.GetBrokenRuleMessages;
            else
                _getBrokenRuleMessages = () => new ErrorList(string.Format(brokenRuleMessage, value));

            _isSatisfiedBy = () => spec.IsSatisfiedBy(value);
        }

        /// <summary>
        /// Die Fehler-Meldung ist über den Parameter "brokenRuleMessage" anpassbar.
        /// </summary>
        public ErrorList GetBrokenRuleMessages() => _getBrokenRuleMessages();

        public bool IsSatisfiedBy() => _isSatisfiedBy();
    }
}
