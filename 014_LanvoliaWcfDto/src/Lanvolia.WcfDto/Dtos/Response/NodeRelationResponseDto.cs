namespace Lanvolia.WcfDto.Dtos.Response
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// The node relation response DTO.
    /// </summary>
    [DataContract]
    public class NodeRelationResponseDto
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NodeRelationResponseDto"/> class.
        /// </summary>
        public NodeRelationResponseDto()
        {
            // Starts empty so callers can add or enumerate without a null check.
            // DataContractSerializer does not run this constructor when deserializing.
            this.UsedInProjects = new List<NodeDto>();
        }

        /// <summary>
        /// Gets or sets the nodes using this node in projects.
        /// </summary>
        [DataMember(Order = 1)]
        public List<NodeDto> UsedInProjects { get; set; }
    }
}
