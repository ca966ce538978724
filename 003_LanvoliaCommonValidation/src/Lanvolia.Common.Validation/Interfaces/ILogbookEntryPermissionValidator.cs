/*
 * Declares the check that a logbook entry permission DTO must pass before saving.
 */
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.Common.Validation.Interfaces
{
    public interface ILogbookEntryPermissionValidator : IValidator<LogbookEntryPermissionDto>
    {
        void ValidateForSaving(LogbookEntryPermissionDto dto);
    }
}
