namespace Lanvolia.WcfDto.Dtos
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using Enums;

    /// <summary>
    /// The manufacturer DTO.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ManufacturerDto : ManufacturerPermissionTarget
    {
        /// <summary>
        /// Gets or sets the manufacturer name.
        /// </summary>
        [DataMember(Order = 1)]
        public string ManufacturerName { get; set; }

        /// <summary>
        /// Gets or sets the manufacturer permissions for current user.
        /// </summary>
        [DataMember(Order = 3)]
        public List<ManufacturerPermissionFunctionEnum> ManufacturerPermissionsForCurrentUser { get; set; }

        /// <summary>
        /// Gets or sets the manufacturer ranking.
        /// </summary>
        [DataMember(Order = 2)]
        public ManufacturerRankingEnum ManufacturerRanking { get; set; }
    }
}
