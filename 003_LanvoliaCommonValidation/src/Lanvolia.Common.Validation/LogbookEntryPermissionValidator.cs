/*
 * Checks a logbook entry permission DTO against its data annotation attributes before saving.
 */
using Lanvolia.Common.Validation.Interfaces;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.Common.Validation
{
    public class LogbookEntryPermissionValidator : ValidatorBase, ILogbookEntryPermissionValidator
    {
        public void ValidateForSaving(LogbookEntryPermissionDto dto)
        {
            // Passing true checks every attribute, not only the required ones.
            ValidatorHelper.Validate(dto, validateAllProperties: true);
        }
    }
}
