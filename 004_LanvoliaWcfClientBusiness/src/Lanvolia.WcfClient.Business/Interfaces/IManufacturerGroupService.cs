namespace Lanvolia.WcfClient.Business.Interfaces
{
    using System.Collections.Generic;

    using Lanvolia.WcfClient.Common.Entities.Manufacturers;
    using Lanvolia.WcfClient.Common.Entities.Userrights;

    /// <summary>
    /// The i manufacturer group service.
    /// </summary>
    public interface IManufacturerGroupService
    {
        /// <summary>
        /// The delete manufacturer group.
        /// </summary>
        /// <param name="group">
        /// The group.
        /// </param>
        void DeleteManufacturerGroup(ManufacturerGroup group);

        /// <summary>
        /// The save manufacturer group.
        /// </summary>
        /// <param name="group">
        /// The group.
        /// </param>
        void SaveManufacturerGroup(ManufacturerGroup group);

        /// <summary>
        /// The get manufacturers and groups.
        /// </summary>
        /// <returns>
        /// The <see cref="ManufacturerAndGroupsTree"/>.
        /// </returns>
        ManufacturerAndGroupsTree GetManufacturersAndGroups();

        /// <summary>
        /// The remove manufacturer from group.
        /// </summary>
        /// <param name="manufacturerId">
        /// The manufacturer id.
        /// </param>
        /// <param name="parentId">
        /// The parent id.
        /// </param>
        void RemoveManufacturerFromGroup(int manufacturerId, int parentId);

        /// <summary>
        /// The try add manufacturers to manufacturer group and return successfully added manufacturers.
        /// </summary>
        /// <param name="groupId">
        /// The group id.
        /// </param>
        /// <param name="manufacturerIdList">
        /// The manufacturer id list.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        List<Manufacturer> TryAddManufacturersToManufacturerGroupAndReturnSuccessfullyAddedManufacturers(int groupId, List<int> manufacturerIdList);
    }
}
