namespace Lanvolia.WcfDto.Dtos.Response
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using Lanvolia.WcfDto.Dtos;

    /// <summary>
    /// The device relation response DTO.
    /// </summary>
    [DataContract]
    public class DeviceRelationResponseDto
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceRelationResponseDto"/> class.
        /// </summary>
        public DeviceRelationResponseDto()
        {
            // Every collection starts empty, so a fresh response can be filled with Add and
            // returned without null checks. This holds only for objects built through this
            // constructor. DataContractSerializer does not call it when deserializing, so a
            // receiver still gets null for any list that was null when sent.
            this.ApprovedInProjects = new List<NodeDto>();
            this.ApprovedInMfls = new List<NodeDto>();
            this.LinkedInChapters = new List<NodeDto>();
            this.ComparableGroupsWithComparables = new List<DeviceComparableGroupWithComparablesDto>();
            this.Predecessors = new List<DeviceSubstitutionDto>();
            this.Successors = new List<DeviceSubstitutionDto>();
            this.PartsLists = new List<PartsListDto>();
            this.DeviceGroups = new List<DeviceDto>();
        }

        /// <summary>
        /// Gets or sets the comparable groups with comparables.
        /// </summary>
        [DataMember(Order = 1)]
        public IList<DeviceComparableGroupWithComparablesDto> ComparableGroupsWithComparables { get; set; }

        /// <summary>
        /// Gets or sets the MFLS device is approved in.
        /// </summary>
        [DataMember(Order = 2)]
        public IList<NodeDto> ApprovedInMfls { get; set; }

        /// <summary>
        /// Gets or sets the projects device is approved in.
        /// </summary>
        [DataMember(Order = 3)]
        public IList<NodeDto> ApprovedInProjects { get; set; }

        /// <summary>
        /// Gets or sets the predecessors.
        /// </summary>
        [DataMember(Order = 4)]
        public IList<DeviceSubstitutionDto> Predecessors { get; set; }

        /// <summary>
        /// Gets or sets the successors.
        /// </summary>
        [DataMember(Order = 5)]
        public IList<DeviceSubstitutionDto> Successors { get; set; }

        /// <summary>
        /// Gets or sets the parts lists.
        /// </summary>
        [DataMember(Order = 6)]
        public IList<PartsListDto> PartsLists { get; set; }

        /// <summary>
        /// Gets or sets the device groups.
        /// </summary>
        [DataMember(Order = 7)]
        public IList<DeviceDto> DeviceGroups { get; set; }

        /// <summary>
        /// Gets or sets the linked in chapters.
        /// </summary>
        [DataMember(Order = 8)]
        public List<NodeDto> LinkedInChapters { get; set; }
    }
}
