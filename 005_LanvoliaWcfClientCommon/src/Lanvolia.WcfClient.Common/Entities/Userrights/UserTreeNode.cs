using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Entities.Userrights
{
    ///<summary>
    /// Node tree for users.
    ///</summary>
    public class UserTreeNode : IBaseItemHierarchically
    {
        private readonly IBaseItem _originalItem;

        ///<summary>
        /// Initializes a new instance of a <see cref="UserTreeNode"/> instance.
        ///</summary>
        public UserTreeNode(IBaseItem originalItem)
        {
            _originalItem = originalItem;
        }

        ///<summary>
        /// Node tree id.
        ///</summary>
        public int? Id { get; set; }

        /// <summary>
        /// Key of icon of the original item.
        /// </summary>
        public string ImageKey
        {
            get 
            { 
                // Forwards to the wrapped user or group and throws if none was passed to the
                // constructor.
                return OriginalItem.ImageKey;
            }
            
        }

        ///<summary>
        /// Original Item.
        ///</summary>
        public IBaseItem OriginalItem
        {
            get
            {
                return _originalItem;
            }
        }

        ///<summary>
        /// Id of Original item.
        ///</summary>
        public int? OriginalItemId
        {
            get
            {
                // This is the database id, distinct from Id, which for users in the tree is a
                // generated negative number.
                return OriginalItem.Id;
            }
        }

        ///<summary>
        /// Node tree parent id.
        ///</summary>
        public int? ParentId { get; set; }

        ///<summary>
        /// Sort index for filter: TreeViewUtil.GetFilteredItems()
        ///</summary>
        public int SortIndex { get; set; }

        #region IBaseItem Members

        /// <summary>
        /// Overwritten.
        /// </summary>
        public string Text
        {
            get
            {
                return OriginalItem.Text;
            }
        }

        #endregion
    }
}
