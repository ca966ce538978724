/*
 * Checks a default permission DTO against its data annotation attributes before saving, using the
 * shared helper.
 */
using Lanvolia.Common.Validation.Interfaces;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.Common.Validation
{
    public class LogbookEntityTypeDefaultPermissionValidator : ValidatorBase, ILogbookEntityTypeDefaultPermissionValidator
    {
        /// <summary>
        /// Returns nothing: a failed check is reported only by throwing.
        /// </summary>
        public void ValidateForSaving(LogbookEntityTypeDefaultPermissionDto dto)
        {
            ValidatorHelper.Validate(dto, validateAllProperties: true);
        }
    }
}
