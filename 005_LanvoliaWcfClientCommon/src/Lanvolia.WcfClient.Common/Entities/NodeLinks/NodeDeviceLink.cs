using System.Diagnostics;
using AutoMapper;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Entities.NodeLinks
{
    ///<summary>
    /// Relationship between a node an a device.
    ///</summary>
    [DebuggerDisplay("ImageKey = {ImageKey} Id = {Id} NodeId = {NodeId} DeviceId = {DeviceId} LinkType = {LinkType}")]
    public class NodeDeviceLink : IBaseItem, ICloneable<NodeDeviceLink>
    {
        ///<summary>
        /// Device id.
        ///</summary>
        public int DeviceId { get; set; }

        #region IIdentity Members
        /// <summary>
        /// Id of the NodeDeviceLink, i.e. the Database Id of this object.
        /// </summary>
        public int? Id { get; set; }
        #endregion


        #region IBaseItem Members
        /// <summary>
        /// Key for icon.
        /// </summary>
        public string ImageKey
        {
            get 
            { 
                // Constant key shared by all links. Text below builds on it, so changing it also
                // changes every link's Text.
                return "NodeDeviceLink";
            }
        }
        #endregion

        ///<summary>
        /// Link type.
        ///</summary>
        public NodeDeviceLinkType LinkType { get; set; }

        ///<summary>
        /// Node.
        ///</summary>
        public int NodeId { get; set; }

        ///<summary>
        /// Storage for the multilanguage string.
        ///</summary>
        public MultilanguageString NodeName { get; set; }

        ///<summary>
        /// The node name path
        ///</summary>
        public MultilanguageString NodeNamePath { get; set; }

        #region IBaseItem Members

        /// <summary>
        /// Overwritten.
        /// </summary>
        public string Text
        {
            get
            {
                // Text is the key plus the database id, e.g. Id 5 gives "NodeDeviceLink5"; a null
                // Id gives just "NodeDeviceLink".
                return ImageKey + this.Id;
            }
        }

        #endregion


        #region Clone

        /// <summary>
        /// Copies all members from this instance to the target instance
        /// </summary>
        /// <param name="target">Copy of this node device link</param>
        public void CloneTo(NodeDeviceLink target)
        {
            // Overwrites the mapped members of the existing target in place, so references to
            // target stay valid. Needs a NodeDeviceLink-to-NodeDeviceLink map in the static Mapper
            // configuration.
            Mapper.Map(this, target);
        }

        /// <summary>
        /// Gets a new copy of this node device link.
        /// </summary>
        /// <returns>Copy of this node device link.</returns>
        public NodeDeviceLink GetClone()
        {
            // Builds a new instance through the same static map as CloneTo.
            return Mapper.Map<NodeDeviceLink>(this);
        }

        #endregion
    }
}
