/*
 * Validation contracts that pair a check with an ErrorList of broken-rule messages.
 */
namespace ElvoRo.Validation
{
    public interface ISpecification<T>
    {
        bool IsSatisfiedBy(T value);

        ErrorList GetBrokenRuleMessages();
    }

    public interface ISpecWithValue
    {
        ErrorList GetBrokenRuleMessages();

        /// <summary>
        /// Takes no argument, so the implementing object must already hold the value it checks.
        /// </summary>
        bool IsSatisfiedBy();
    }
}
