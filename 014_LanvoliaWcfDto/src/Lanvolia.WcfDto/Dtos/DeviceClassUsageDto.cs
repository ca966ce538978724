/*
 * Three independent flags that report whether a device class appears in any device, any catalog
 * article or any property definition.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class DeviceClassUsageDto
    {
        [DataMember(Order = 1)]
        public bool UsedInAnyDevice { get; set; }

        [DataMember(Order = 2)]
        public bool UsedInAnyCatalogArticle { get; set; }

        [DataMember(Order = 3)]
        public bool UsedInAnyCatalogArticlePropertyDefinition { get; set; }
    }
}
