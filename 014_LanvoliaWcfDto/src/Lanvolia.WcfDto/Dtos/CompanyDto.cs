using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// DataContractSerializer writes BaseItemDto members before these; the Order values below only
    /// sort within this class.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CompanyDto : BaseItemDto
    {
        [DataMember(Order=1)]
        public string CompanyName { get; set; }
        /// <summary>
        /// Indicates if the company should be visible to all users ignoring the user's node restrictions.
        /// </summary>
        [DataMember(Order = 2)]
        public bool IsVisibleToAllUsers { get; set; }
        /// <summary>
        /// Gibt an ob es sich um einen Hersteller handelt
        /// </summary>
        [DataMember(Order = 3)]
        public bool IsManufacturer { get; set; }
        /// <summary>
        /// Gibt an ob es sich um einen Lieferanten handelt
        /// </summary>
        [DataMember(Order = 4)]
        public bool IsSupplier { get; set; }
        /// <summary>
        /// Gibt an ob es sich um einen Betreiber handelt
        /// </summary>
        [DataMember(Order = 5)]
        public bool IsOem { get; set; }
    }
}
