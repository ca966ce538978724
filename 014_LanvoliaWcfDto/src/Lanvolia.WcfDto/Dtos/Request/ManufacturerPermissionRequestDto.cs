/*
 * Pairs one manufacturer permission target with a list of filters; the KnownType attributes let
 * DataContractSerializer read ManufacturerDto and ManufacturerGroupDto instances within this
 * contract.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Request
{
    /// <summary>
    /// Shows which entities match certain permission to certain user.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ManufacturerDto))]
    [KnownType(typeof(ManufacturerGroupDto))]
    public class ManufacturerPermissionRequestDto
    {
        [DataMember(Order = 2)]
        public List<ManufacturerPermissionFilterDto> PermissionFilters { get; set; }

        /// <summary>
        /// Order 1 serializes the target before the filters despite declaration order.
        /// </summary>
        [DataMember(Order = 1)]
        public ManufacturerPermissionTarget PermissionTarget { get; set; }
    }
}
