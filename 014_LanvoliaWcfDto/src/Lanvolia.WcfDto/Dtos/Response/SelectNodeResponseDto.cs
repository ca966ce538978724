namespace Lanvolia.WcfDto.Dtos.Response
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// The select node response DTO.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SelectNodeResponseDto
    {
        /// <summary>
        /// Gets or sets the nodes.
        /// </summary>
        [DataMember(Order = 1)]
        public IList<NodeDto> Nodes { get; set; }

        /// <summary>
        /// Gets or sets the chooseable node ids.
        /// </summary>
        [DataMember(Order = 2)]
        public IList<int> ChooseableNodeIds { get; set; }
    }
}
