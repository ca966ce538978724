/*
 * Permission-setting request for a manufacturer target, registered as subtype 2 of its base; its
 * KnownType attributes admit ManufacturerDto and ManufacturerGroupDto.
 */
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos.Request
{
    /// <summary>
    /// Sets a manufacturer permission for a user.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ManufacturerDto))]
    [KnownType(typeof(ManufacturerGroupDto))]
    public class SetManufacturerPermissionRequestDto : SetPermissionRequestDto
    {
        [DataMember(Order = 2)]
        public ManufacturerPermissionFunctionEnum PermissionFunction { get; set; }

        /// <summary>
        /// Order 1 serializes the target before the permission function.
        /// </summary>
        [DataMember(Order = 1)]
        public ManufacturerPermissionTarget PermissionTarget { get; set; }
    }
}
