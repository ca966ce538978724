/*
 * Checks a logbook entry DTO against its data annotation attributes before saving.
 */
using Lanvolia.Common.Validation.Interfaces;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.Common.Validation
{
    public class LogbookEntryValidator : ValidatorBase, ILogbookEntryValidator
    {
        public void ValidateForSaving(LogbookEntryDto dto)
        {
            // A null DTO also throws, because ValidationContext rejects a null instance.
            ValidatorHelper.Validate(dto, validateAllProperties: true);
        }
    }
}
