/*
 * Collects the relations found for a device: approving nodes, predecessors and successors,
 * comparable groups, parts lists, device groups and linked chapters.
 */
using System.Collections.Generic;
using AutoMapper;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Devices.PredecessorAndSuccesor;

namespace Lanvolia.WcfClient.Common.Entities.Devices
{
    public class DeviceRelations
    {
        #region Constructors

        /// <summary>
        /// All eight lists start empty, so readers can enumerate any of them without a null check
        /// unless a setter later assigns null.
        /// </summary>
        public DeviceRelations()
        {
            Successors = new List<PredecessorOrSuccessor>();
            Predecessors = new List<PredecessorOrSuccessor>();
            ApprovedInProjects = new List<Node>();
            ApprovedInMfls = new List<Node>();
            Compareables = new List<DeviceComparableGroupWithComparables>();
            // Written with the PartsLists namespace prefix because the file has no using for that
            // namespace.
            PartsLists = new List<PartsLists.PartsList>();
            DeviceGroups = new List<ComposedDevice>();
            LinkedInChapters = new List<Node>();
        }

        #endregion Constructors

        #region Public Properties

        public List<Node> ApprovedInMfls { get; set; }

        public List<DeviceComparableGroupWithComparables> Compareables { get; set; }

        public List<Node> ApprovedInProjects { get; set; }

        public List<PartsLists.PartsList> PartsLists { get; set; }

        public List<PredecessorOrSuccessor> Predecessors { get; set; }

        public List<PredecessorOrSuccessor> Successors { get; set; }
             
        public List<ComposedDevice> DeviceGroups { get; set; }

        public List<Node> LinkedInChapters { get; set; }
        #endregion Public Properties
    }
}
