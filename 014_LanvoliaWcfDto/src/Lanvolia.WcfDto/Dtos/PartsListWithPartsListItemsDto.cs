/*
 * Pairs a parts list with its parts list items, each item wrapped with its inherited default
 * device property value.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class PartsListWithPartsListItemsDto
    {
        [DataMember(Order = 1)]
        public PartsListDto PartsList { get; set; }

        [DataMember(Order = 2)]
        public IList<PartsListItemWithDefaultDevicePropertiesDto> PartsListItems { get; set; }
    }
}
