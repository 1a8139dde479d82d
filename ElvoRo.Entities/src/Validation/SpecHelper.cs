/*
 * Checks every spec without stopping at the first failure and merges their messages into one
 * ErrorList, where messages with equal text are combined. The action runs only if nothing failed,
 * so with no specs at all it always runs.
 */
using System;

namespace ElvoRo.Validation
{
    public static class SpecHelper
    {
        public static ErrorList Validate(Action onsatisfied, params ISpecWithValue[] specWithValues)
        {
            var errors = new ErrorList();
            foreach (var specWithValue in specWithValues)
            {
                if (specWithValue.IsSatisfiedBy() == false)
                    errors.Add(specWithValue.GetBrokenRuleMessages());
            }

            if (errors.IsOk == true)
                onsatisfied();

            return errors;
        }
    }
}
