using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos.Request
{
    /// <summary>
    /// Sets a node permission for a user.
    /// </summary>
    [DataContract]
    public class SetNodePermissionRequestDto : SetPermissionRequestDto
    {
        /// <summary>
        /// Orders 1 and 2 count within this type; inherited SetPermissionRequestDto members come
        /// first.
        /// </summary>
        [DataMember(Order = 1)]
        public int NodeId { get; set; }

        [DataMember(Order = 2)]
        public NodePermissionFunctionEnum PermissionFunction { get; set; }
    }
}
