/*
 * Request carrying an entity type and an optional node type.
 */
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos.Request
{
    [DataContract]
    public class LogbookEntityTypeDefaultPermissionRequestDto : RequestDto
    {
        #region Public Properties
        [DataMember(Order = 1)]
        public EntityTypeEnum EntityType { get; set; }

        /// <summary>
        /// Nullable, so a request may leave the node type unset.
        /// </summary>
        [DataMember(Order = 2)]
        public NodeTypeEnum? NodeType { get; set; }

        #endregion
    }
}
