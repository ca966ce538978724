/*
 * Holds one property value of a manufacturer. It links ManufacturerId to a definition through
 * PropertyDefinitionId and also carries a PropertyName next to the value.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    [Serializable]
    public class ManufacturerPropertyDto
        : BaseItemDto
    {
        #region Properties

        [DataMember(Order = 1)]
        public int ManufacturerId { get; set; }

        [DataMember(Order = 2)]
        public int PropertyDefinitionId { get; set; }

        [DataMember(Order = 3)]
        public string PropertyName { get; set; }

        [DataMember(Order = 4)]
        public string PropertyValue { get; set; }
        #endregion
    }
}
