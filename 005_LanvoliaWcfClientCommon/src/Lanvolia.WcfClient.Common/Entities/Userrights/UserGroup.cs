using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Interfaces;


namespace Lanvolia.WcfClient.Common.Entities.Userrights
{
    ///<summary>
    /// User group.
    ///</summary>
    public class UserGroup : IBaseItem
    {

        ///<summary>
        /// Ids of childred groups.
        ///</summary>
        public IList<int> ChildrenGroupIds { get; set; }

        ///<summary>
        /// Ids of children users.
        ///</summary>
        public IList<int> ChildrenUserIds { get; set; }

        ///<summary>
        /// Name of the user group.
        ///</summary>
        public string GroupName { get; set; }

        #region IIdentity Members
        ///<summary>
        /// UserGroup id.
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
                // Constant key shared by all user groups, which UserTreeNode forwards.
                return "UserGroup";
            }
        }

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
                // Null while GroupName is unset, and the tree node forwards that null.
                return GroupName;
            }
        }

        #endregion
    }
}
