using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos.Request
{
    /// <summary>
    /// Sets a global permission for a user.
    /// </summary>
    [DataContract]
    public class SetGlobalPermissionRequestDto : SetPermissionRequestDto
    {
        /// <summary>
        /// Order 1 counts after the members inherited from SetPermissionRequestDto, which are
        /// written first.
        /// </summary>
        [DataMember(Order = 1)]
        public GlobalPermissionFunctionEnum PermissionFunction { get; set; }
    }
}
