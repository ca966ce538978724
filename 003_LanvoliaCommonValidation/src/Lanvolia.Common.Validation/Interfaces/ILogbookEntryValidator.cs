/*
 * Declares the check that a logbook entry DTO must pass before saving.
 */
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.Common.Validation.Interfaces
{
    public interface ILogbookEntryValidator : IValidator<LogbookEntryDto>
    {
        void ValidateForSaving(LogbookEntryDto dto);
    }
}
