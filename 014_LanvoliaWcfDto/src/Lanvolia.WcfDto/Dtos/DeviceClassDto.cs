/*
 * Describes a device class with its owning manufacturer, that manufacturer's ranking and creation
 * and update stamps, as a data contract also marked Serializable.
 */
using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    [Serializable]
    public class DeviceClassDto : BaseItemDto
    {
        [DataMember(Order = 1)]
        public string DeviceClassName { get; set; }

        /// <summary>
        /// Not nullable, so every device class carries a manufacturer id; an unset value goes out
        /// as 0.
        /// </summary>
        [DataMember(Order = 2)]
        public int ManufacturerId { get; set; }

        [DataMember(Order = 3)]
        public string ManufacturerName { get; set; }

        [DataMember(Order = 4)]
        public Lanvolia.WcfDto.Enums.ManufacturerRankingEnum ManufacturerRanking { get; set; }

        [DataMember(Order = 5)]
        public DateTime DateCreated { get; set; }

        [DataMember(Order = 6)]
        public DateTime DateUpdated { get; set; }

        [DataMember(Order = 7)]
        public string UserNameCreated { get; set; }

        [DataMember(Order = 8)]
        public string UserNameUpdated { get; set; }
    }
}
