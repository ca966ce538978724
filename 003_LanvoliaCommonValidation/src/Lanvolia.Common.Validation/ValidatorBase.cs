/*
 * Runs DataAnnotations validation for the validators, which inherit an otherwise empty base.
 */
using System.ComponentModel.DataAnnotations;

namespace Lanvolia.Common.Validation
{
    public class ValidatorBase
    {
    }

    internal static class ValidatorHelper
    {
        public static void Validate<T>(T dto, bool validateAllProperties)
        {
            // Throws ValidationException on the first attribute that fails.
            Validator.ValidateObject(dto, new ValidationContext(dto), validateAllProperties);
        }
    }
}
