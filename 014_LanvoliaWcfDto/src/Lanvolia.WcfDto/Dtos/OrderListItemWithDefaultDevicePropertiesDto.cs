/*
 * Wraps one order list item together with the inherited default device property value, which is
 * sent as text.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class OrderListItemWithDefaultDevicePropertiesDto
    {
        [DataMember(Order = 1)]
        public OrderListItemDto OrderListItem { get; set; }
        [DataMember(Order = 2)] 
        public string InheritedDefaultDevicePropertyValue { get; set; }
    }
}
