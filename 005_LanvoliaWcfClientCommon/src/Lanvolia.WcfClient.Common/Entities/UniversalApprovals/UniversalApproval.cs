using System;
using System.Collections.Generic;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Interfaces;
using AutoMapper;

namespace Lanvolia.WcfClient.Common.Entities.UniversalApprovals
{
    /// <summary>
    /// Represents a universal approval
    /// contains data for an automatically approved device and a filter for device properties
    /// </summary>
    public class UniversalApproval : ComposedDevice, ICloneable<UniversalApproval>
    {
        /// <summary>
        /// Ctor initializes universal approval with default values
        /// </summary>
        public UniversalApproval()
        {
            // These defaults differ from the base type defaults. A Mapper-built clone is
            // constructed first, so the mapped source values then overwrite these three.
            ManufacturerId = -1;
            KindOfDevice = KindOfDevice.UniversalApproval;
            DeviceStatus = DeviceStatus.Active;
        }

        /// <summary>
        /// Id of the universal approval this approval is based on
        /// e.g. for source and target duplicates
        /// </summary>
        public int? ReferenceUniversalApprovalId
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets the id of the node this approval is based on
        /// </summary>
        public int? ApprovedInNodeId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the node name path
        /// </summary>
        public MultilanguageString ApprovedInNodeNamePath
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether universal approval should be additionally approved
        /// by the product type and the article type
        /// </summary>
        public bool AdditionallyApproveByArticleNumberAndArticleType
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets a value indicating whether pattern should be evaluated as a regex pattern
        /// </summary>
        public bool IsRegexPattern
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets the denomination pattern
        /// </summary>
        public string Denomination
        { 
            get; 
            set; 
        }
        
        /// <summary>
        /// Gets or sets the description pattern
        /// </summary>
        public string Description
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets the approved in node permissions for current user.
        /// </summary>
        public IList<NodePermissionFunction> ApprovedInNodePermissionsForCurrentUser
        {
            get; 
            set; 
        }

        #region ICloneable members

        /// <summary>
        /// Copies all members from this instance to the target instance
        /// </summary>
        /// <param name="target">Clone of this universal approval</param>
        public void CloneTo(UniversalApproval target)
        {
            // Overwrites the target's mapped members in place and needs a
            // UniversalApproval-to-UniversalApproval map in the static Mapper configuration.
            Mapper.Map(this, target);
        }

        /// <summary>
        /// Clone of this universal approval
        /// </summary>
        /// <returns>Clone of this UniversalApproval instance</returns>
        public UniversalApproval GetClone()
        {
            // The cast holds because the override below returns a UniversalApproval. A subclass
            // overriding CreateClone must keep returning one, or this cast throws.
            return (UniversalApproval)CreateClone();
        }

        /// <summary>
        /// Creates a clone of this universal approval
        /// </summary>
        /// <returns>Clone of this UniversalApproval instance</returns>
        protected override ComposedDevice CreateClone()
        {
            // This overrides the base hook, so cloning through a ComposedDevice reference also
            // yields a UniversalApproval.
            return Mapper.Map<UniversalApproval>(this);
        }

        #endregion
    }
}
