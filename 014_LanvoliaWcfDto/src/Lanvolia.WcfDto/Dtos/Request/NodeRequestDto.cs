using System.Collections.Generic;
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos.Request
{
    /// <summary>
    /// Parameters for GetNodes.
    /// </summary>
    [DataContract]
    public class NodeRequestDto : RequestDto
    {
        /// <summary>
        /// Gets or sets a value indicating whether [include child nodes].
        /// </summary>
        /// <value><c>true</c> if [include child nodes]; otherwise, <c>false</c>.</value>
        [DataMember(Order = 2)]
        public bool IncludeChildNodes { get; set; }

        /// <summary>
        /// Gets or sets the node ids used as search criterion.
        /// </summary>
        /// <value>The node ids.</value>
        [DataMember(Order = 1)]
        public IList<int> NodeIds { get; set; }

        /// <summary>
        /// Gets or sets the types of the node.
        /// </summary>
        /// <value>The types.</value>
        [DataMember(Order = 3)]
        public IList<NodeTypeEnum> Types { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [only direct children].
        /// </summary>
        /// <value><c>true</c> if [only direct children]; otherwise, <c>false</c>.</value>
        [DataMember(Order = 4)]
        public bool OnlyDirectChildren { get; set; }
    }
}
