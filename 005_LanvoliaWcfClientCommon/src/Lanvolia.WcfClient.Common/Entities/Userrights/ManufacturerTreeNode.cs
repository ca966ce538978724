using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;

namespace Lanvolia.WcfClient.Common.Entities.Userrights
{
    ///<summary>
    /// Node tree for manufacturers.
    ///</summary>
    public class ManufacturerTreeNode : IBaseItemHierarchically
    {
        private readonly IBaseItem _originalItem;

        ///<summary>
        /// Initialize a new <see cref="ManufacturerTreeNode"/> instance.
        ///</summary>
        ///<param name="originalItem">Item.</param>
        public ManufacturerTreeNode(IBaseItem originalItem)
        {
            // The wrapped item is fixed for the node's lifetime. ImageKey, OriginalItemId and Text
            // forward to it and throw if it is null.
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
                return _originalItem.ImageKey;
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
        /// Id of Original Item.
        ///</summary>
        public int? OriginalItemId
        {
            get
            {
                return _originalItem.Id;
            }
        }
        ///<summary>
        /// Sets original item name.
        ///</summary>
        public string OriginalItemName
        {
            set
            {
                // Any item that is not a ManufacturerGroup is cast to Manufacturer, so wrapping
                // another IBaseItem throws InvalidCastException on set. The setter is write-only,
                // and the new name is read back through Text.
                if (_originalItem is ManufacturerGroup)
                    (_originalItem as ManufacturerGroup).ManufacturerGroupName = value;
                else
                    ((Manufacturer)_originalItem).ManufacturerName = value;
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
                // Forwards to the wrapped item, so the group or manufacturer name appears after
                // OriginalItemName is set.
                return _originalItem.Text;
            }
        }

        #endregion
    }
}
