/*
 * Rejects values that are null or whose string form is empty or whitespace.
 */
using System;

namespace CountDown.Validation
{
    public class IsNotNullOrEmptyRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            if (value == null)
            {
                return false;
            }

            // The value is formatted through interpolation, so for T = int, 0 becomes "0" and
            // passes, while " " fails.
            return !String.IsNullOrWhiteSpace($"{value}");
        }
    }
}
