/*
 * Treats a parts list validation item as approved for every kind of approval except
 * ApprovalDocument.
 */
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.Common.Extensions
{
    public static class PartsListValidationItemDtoExtensions
    {
        public static bool IsApproved(this PartsListValidationItemDto partsListValidationItem)
        {
            return partsListValidationItem.KindOfApproval != KindOfApprovalEnum.ApprovalDocument;
        }
    }
}
