using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Entities.Userrights
{
    ///<summary>
    /// Manufacturer group.
    ///</summary>
    public class ManufacturerGroup : IBaseItem
    {
        ///<summary>
        /// Ids of childred groups.
        ///</summary>
        public IList<int> ChildrenGroupIds { get; set; }

        ///<summary>
        /// Ids of children manufacturers.
        ///</summary>
        public IList<int> ChildrenManufacturerIds { get; set; }

        #region IIdentity Members
        
        ///<summary>
        /// ManufacturerGroup id.
        ///</summary>
        public int? Id { get; set; }
        #endregion

        #region IBaseItem Members

        /// <summary>
        /// Key of icon for this user group.
        /// </summary>
        public string ImageKey
        {
            get 
            { 
                // Constant key; PermissionBaseItem.ImageKey returns it when wrapping a group.
                return "ManufacturerGroup";
            }
            
        }

        ///<summary>
        /// Name of the ManufacturerGroup. 
        ///</summary>
        public string ManufacturerGroupName { get; set; }
        ///<summary>
        /// Parent group id.
        ///</summary>
        public int? ParentGroupId { get; set; }

        #endregion

        #region IBaseItem Members

        /// <summary>
        /// Overwritten.
        /// </summary>
        public string Text
        {
            get
            {
                // ManufacturerTreeNode.OriginalItemName writes this name, so a rename shows up in
                // Text.
                return ManufacturerGroupName;
            }
        }

        #endregion
    }
}
