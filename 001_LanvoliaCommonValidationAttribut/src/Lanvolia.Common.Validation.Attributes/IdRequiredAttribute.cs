/*
 * Rejects a null identifier, or one not above zero, and accepts any value whose decimal conversion
 * is positive.
 */
using System.ComponentModel.DataAnnotations;

namespace Lanvolia.Common.Validation.Attributes
{
    public class IdRequiredAttribute : ValidationAttribute
    {
        protected sealed override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // Converting to decimal lets integer, long or numeric-string ids share one check, so 0
            // and -5 both fail.
            if(value == null || System.Convert.ToDecimal(value) <= 0)
            {
                return new ValidationResult("Id must be greater than 0.");
            }

            return ValidationResult.Success;
        }
    }
}
