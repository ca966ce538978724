using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Request
{
    /// <summary>
    /// Shows which entities match certain permission to certain user.
    /// </summary>
    [DataContract]
    public class NodePermissionRequestDto
    {
        /// <summary>
        /// This type does not derive from RequestDto, so the ProtoInclude list there does not cover
        /// it.
        /// </summary>
        [DataMember(Order = 1)]
        public int NodeId { get; set; }

        [DataMember(Order = 2)]
        public List<NodePermissionFilterDto> PermissionFilters { get; set; }
    }
}
