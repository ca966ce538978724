/*
 * Wraps one parts list item together with the inherited default device property value, which is
 * sent as text.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class PartsListItemWithDefaultDevicePropertiesDto
    {
        [DataMember(Order = 1)]
        public PartsListItemDto PartsListItem { get; set; }
        [DataMember(Order = 2)]
        public string InheritedDefaultDevicePropertyValue { get; set; }
    }
}
