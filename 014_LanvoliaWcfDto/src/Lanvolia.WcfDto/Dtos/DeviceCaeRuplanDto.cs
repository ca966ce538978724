namespace Lanvolia.WcfDto.Dtos
{
    using System;
    using System.Runtime.Serialization;

    using ProtoBuf;

    /// <summary>
    /// The device cae ruplan DTO.
    /// </summary>
    [Serializable]
    [DataContract]
    public class DeviceCaeRuplanDto : BaseItemDto
    {
        /// <summary>
        /// Gets or sets the date created.
        /// </summary>
        [DataMember(Order = 6)]
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Gets or sets the date updated.
        /// </summary>
        [DataMember(Order = 7)]
        public DateTime DateUpdated { get; set; }

        /// <summary>
        /// Gets or sets the td 1.
        /// </summary>
        [DataMember(Order = 1)]
        public string Td1 { get; set; }

        /// <summary>
        /// Gets or sets the td 2.
        /// </summary>
        [DataMember(Order = 2)]
        public string Td2 { get; set; }

        /// <summary>
        /// Gets or sets the tg 1.
        /// </summary>
        [DataMember(Order = 3)]
        public string Tg1 { get; set; }

        /// <summary>
        /// Gets or sets the tg 2.
        /// </summary>
        [DataMember(Order = 4)]
        public string Tg2 { get; set; }

        /// <summary>
        /// Gets or sets the tg 3.
        /// </summary>
        [DataMember(Order = 5)]
        public string Tg3 { get; set; }
    }
}
