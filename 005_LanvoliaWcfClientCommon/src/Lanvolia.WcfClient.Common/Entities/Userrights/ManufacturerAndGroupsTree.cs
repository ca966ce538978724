/*
 * Builds a flat, bindable list of tree nodes in which ParentId values form the manufacturer
 * hierarchy. Group nodes reuse the group's own Id and parent group id and get SortIndex 1.
 * Manufacturer nodes get synthetic ids from a shared, ever-decreasing counter and get SortIndex 2.
 * Init adds each group followed by its member manufacturers, then places at the root every
 * manufacturer that no group listed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;

namespace Lanvolia.WcfClient.Common.Entities.Userrights
{
    ///<summary>
    /// Manufacturer with groups binding list.
    ///</summary>
    public class ManufacturerAndGroupsTree : BindingList<ManufacturerTreeNode>
    {

        #region private variables
        /// <summary>
        /// Starts at 0 and is decremented before each use, so synthetic ids run -1, -2, -3 and so
        /// on; Init never resets it.
        /// </summary>
        private int _lastId;
        #endregion

        ///<summary>
        /// Adds manufacturer with parent id to internal binding list.
        ///</summary>
        ///<param name="manufacturer">Manufacturer.</param>
        ///<param name="parentId">Parent id.</param>
        public ManufacturerTreeNode Add(Manufacturer manufacturer, int? parentId)
        {
            var newManufacturer = new ManufacturerTreeNode(manufacturer) { Id = --_lastId, ParentId = parentId, SortIndex = 2 };
            Add(newManufacturer);
            return newManufacturer;
        }

        ///<summary>
        /// Adds group to internal binding list.
        ///</summary>
        ///<param name="group">Manufacturer group.</param>
        public void Add(ManufacturerGroup group)
        {
            Add(new ManufacturerTreeNode(group) { Id = group.Id, ParentId = group.ParentGroupId, SortIndex = 1 });
        }

        ///<summary>
        /// Gets the next possible id.
        ///</summary>
        public int GetNextID()
        {
            // Example: on a fresh instance where three manufacturer nodes have been added, the
            // next call returns -4.
            return --_lastId;
        }

        ///<summary>
        /// Initializes manufacturers and groups.
        ///</summary>
        ///<param name="manufacturerList">Manufacturer list.</param>
        ///<param name="manufacturerGroupList">Manufacturer group list.</param>
        public void Init(List<Manufacturer> manufacturerList, List<ManufacturerGroup> manufacturerGroupList)
        {
            var existingManufacturerIds = new List<int>();
            foreach (var manufacturerGroup in manufacturerGroupList)
            {
                var newManufacturerGroup = new ManufacturerTreeNode(manufacturerGroup) { Id = manufacturerGroup.Id, ParentId = manufacturerGroup.ParentGroupId, SortIndex = 1 };
                Add(newManufacturerGroup);
                // Runs once per group, so a manufacturer listed under two groups gets two nodes
                // with different synthetic ids.
                AddManufacturerChilds(manufacturerGroup, manufacturerList);
                // Duplicate ids are kept, since the root pass only checks whether an id is
                // present.
                existingManufacturerIds.AddRange(manufacturerGroup.ChildrenManufacturerIds);
            }
            AddNotExistingChilds(manufacturerList, existingManufacturerIds);
        }

        private void AddManufacturerChilds(ManufacturerGroup manufacturerGroup, List<Manufacturer> manufacturerList)
        {
            foreach (var childManufacturerId in manufacturerGroup.ChildrenManufacturerIds)
            {
                // SingleOrDefault throws if the id appears more than once in manufacturerList.
                var manufacturer = manufacturerList.SingleOrDefault(s => s.Id == childManufacturerId);
                var newManufacturer = new ManufacturerTreeNode(manufacturer) { Id = GetNextID(), ParentId = manufacturerGroup.Id, SortIndex = 2};
                Add(newManufacturer);
            }
        }

        private void AddNotExistingChilds(List<Manufacturer> manufacturerList, List<int> existingManufacturerIds)
        {
            foreach (var manufacturer in manufacturerList)
            {
                // Manufacturers with a null Id are never added here, and manufacturers already
                // placed under a group are not repeated at the root.
                if (manufacturer.Id != null && !existingManufacturerIds.Contains((int)manufacturer.Id))
                {
                    var newManufacturer = new ManufacturerTreeNode(manufacturer) { Id = GetNextID(), ParentId = null, SortIndex = 2 };
                    Add(newManufacturer);
                }
            }
        }
    }
}
