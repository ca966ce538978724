/*
 * Declares the check that a logbook entity type's default permission DTO must pass before saving.
 */
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.Common.Validation.Interfaces
{
    public interface ILogbookEntityTypeDefaultPermissionValidator : IValidator<LogbookEntityTypeDefaultPermissionDto>
    {
        void ValidateForSaving(LogbookEntityTypeDefaultPermissionDto dto);
    }
}
