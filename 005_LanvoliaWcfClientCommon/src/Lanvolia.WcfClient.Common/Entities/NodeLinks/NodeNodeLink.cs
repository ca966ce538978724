using System;
using System.Diagnostics;
using AutoMapper;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Interfaces;


namespace Lanvolia.WcfClient.Common.Entities.NodeLinks
{
    ///<summary>
    /// Relationship between two LANVOLIA nodes.
    ///</summary>
    [DebuggerDisplay("Imagekey = {ImageKey} Id = {Id} SourceNodeId = {SourceNodeId} TargetNodeId = {TargetNodeId} LinkType = {LinkType}")]
    public class NodeNodeLink : IBaseItem, ICloneable<NodeNodeLink>
    {
        #region IIdentity Members
        /// <summary>
        /// Id of the NodeNodeLink, i.e. the Database Id of this object.
        /// </summary>
        public int? Id { get; set; }
        #endregion

        ///<summary>
        /// Date the device was created.
        ///</summary>
        public DateTime DateCreated { get; set; }


        ///<summary>
        /// User Name the device was created by.
        ///</summary>
        public string UserNameCreated { get; set; }


        ///<summary>
        /// Date the device was update last time.
        ///</summary>
        public DateTime DateUpdated { get; set; }


        ///<summary>
        /// User name who has update the device last time.
        ///</summary>
        public string UserNameUpdated { get; set; }


        #region IBaseItem Members
        /// <summary>
        /// Key for icon.
        /// </summary>
        public string ImageKey
        {
            get 
            { 
                // Enum concatenation uses the member name of LinkStatus, so a status member X
                // gives "NodeNodeLinkStatusX". Renaming a member therefore changes the key, and an
                // undefined value appends its number.
                return "NodeNodeLinkStatus" + LinkStatus;
            }
        }
        #endregion

        ///<summary>
        /// Link status.
        ///</summary>
        public NodeNodeLinkStatus LinkStatus { get; set; }

        ///<summary>
        /// Link type.
        ///</summary>
        public NodeNodeLinkType LinkType { get; set; }

        ///<summary>
        /// Source node.
        ///</summary>
        public int SourceNodeId { get; set; }

        ///<summary>
        /// Storage for the multilanguage string.
        ///</summary>
        public MultilanguageString SourceNodeName { get; set; }

        ///<summary>
        /// The source node path
        ///</summary>
        public MultilanguageString SourceNodePath { get; set; }

        ///<summary>
        /// Target node.
        ///</summary>
        public int TargetNodeId { get; set; }

        ///<summary>
        /// Storage for the multilanguage string.
        ///</summary>
        public MultilanguageString TargetNodeName { get; set; }

        ///<summary>
        /// The target node path
        ///</summary>
        public MultilanguageString TargetNodePath { get; set; }

        #region IBaseItem Members
        /// <summary>
        /// Overwritten.
        /// </summary>
        public string Text
        {
            get
            {
                // Key plus id, e.g. status member X with Id 12 gives "NodeNodeLinkStatusX12".
                // Because the key depends on LinkStatus, Text changes when the status changes.
                return ImageKey + this.Id;
            }
        }
        #endregion

        #region IGetClone Members

        /// <summary>
        /// Copies all members from this instance to the target instance
        /// </summary>
        /// <param name="target">Copy of this nodenode link</param>
        public void CloneTo(NodeNodeLink target)
        {
            // Writes the mapped members into the existing target and keeps its reference. Needs a
            // NodeNodeLink-to-NodeNodeLink map in the static Mapper configuration.
            Mapper.Map(this, target);
        }

        /// <summary>
        /// Gets a new copy of the nodenode link
        /// </summary>
        /// <returns>Copy of the nodenode link</returns>
        public NodeNodeLink GetClone()
        {
            // Returns a new instance built through the same static map.
            return Mapper.Map<NodeNodeLink>(this);
        }
        #endregion
    }
}
