/*
 * Pairs a device with four boolean flags covering its mechanical, electrical, software-interface
 * and user-interface aspects.
 */
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class DeviceSubstitutionDto : BaseItemDto
    {
        /// <summary>
        /// Serialization follows the Order values rather than declaration order, so IsElectrical
        /// (Order 1) is written before IsMechanical (Order 2).
        /// </summary>
        [DataMember(Order = 2)]
        public bool IsMechanical { get; set; }

        [DataMember(Order = 1)]
        public bool IsElectrical { get; set; }

        [DataMember(Order = 3)]
        public bool IsSoftwareInterface { get; set; }

        [DataMember(Order = 4)]
        public bool IsUserInterface { get; set; }

        [DataMember(Order = 5)]
        public DeviceDto Device { get; set; }      
    }
}
