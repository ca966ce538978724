/*
 * Pairs a parts list with its order list items, each item wrapped with its inherited default
 * device property value.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class PartsListWithOrderListItemsDto
    {
        [DataMember(Order = 1)]
        public PartsListDto PartsList { get; set; }

        [DataMember(Order = 2)]
        public IList<OrderListItemWithDefaultDevicePropertiesDto> OrderListItems { get; set; }
    }
}
