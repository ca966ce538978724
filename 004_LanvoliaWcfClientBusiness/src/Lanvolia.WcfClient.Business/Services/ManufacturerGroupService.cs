/*
 * Converts manufacturer-group entities to and from their DTOs and passes each operation to the
 * injected manufacturer-group access object, which is the only state the class keeps. Deletes and
 * removals are simple pass-throughs. A save copies the returned DTO back into the caller's own
 * entity. The read maps two flat lists and builds a ManufacturerAndGroupsTree from them.
 */
using System.Collections.Generic;
using AutoMapper;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Userrights;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Response;

namespace Lanvolia.WcfClient.Business.Services
{
    public class ManufacturerGroupService : ServiceBase, IManufacturerGroupService
    {
        private readonly IManufacturerGroupServiceAccess _manufacturerGroupServiceAccess;
        public ManufacturerGroupService(IManufacturerGroupServiceAccess manufacturerGroupServiceAccess)
        {
            _manufacturerGroupServiceAccess = manufacturerGroupServiceAccess;
        }
        public void DeleteManufacturerGroup(ManufacturerGroup group)
        {
            _manufacturerGroupServiceAccess.DeleteManufacturerGroup(Mapper.Map<ManufacturerGroup, ManufacturerGroupDto>(group));
        }

        public void SaveManufacturerGroup(ManufacturerGroup group)
        {
            // The entity is mapped to a DTO, sent, and replaced by whatever DTO the access call
            // returns.
            var dto = Mapper.Map<ManufacturerGroup, ManufacturerGroupDto>(group);
            dto = _manufacturerGroupServiceAccess.SaveManufacturerGroup(dto);
            // Mapper.Map(dto, group) writes the returned values into the same group instance the
            // caller passed, so the caller sees the saved state without a return value.
            Mapper.Map(dto, group);
        }

        public ManufacturerAndGroupsTree GetManufacturersAndGroups()
        {
            // One access call returns both lists. Each list is mapped on its own, and the tree is
            // filled through Init with both before it is returned. No grouping is done in this
            // method.
            ManufacturersInGroupResponseDto result = _manufacturerGroupServiceAccess.GetManufacturersAndGroups();
            List<Manufacturer> manufacturers = result.Manufacturers.Map<ManufacturerDto, Manufacturer>();
            List<ManufacturerGroup> groups = result.ManufacturerGroups.Map<ManufacturerGroupDto, ManufacturerGroup>();
            var tree = new ManufacturerAndGroupsTree();
            tree.Init(manufacturers, groups);
            return tree;
        }

        public void RemoveManufacturerFromGroup(int manufacturerId, int parentId)
        {
            _manufacturerGroupServiceAccess.RemoveManufacturerFromGroup(manufacturerId, parentId);
        }

        public List<Manufacturer> TryAddManufacturersToManufacturerGroupAndReturnSuccessfullyAddedManufacturers(int groupId, List<int> manufacturerIdList)
        {
            // The result is whatever the access layer returned, mapped to entities, so it can hold
            // fewer entries than manufacturerIdList.
            var manufacturers = _manufacturerGroupServiceAccess.TryAddManufacturersToManufacturerGroupAndReturnSuccessfullyAddedManufacturers(groupId, manufacturerIdList);
            return manufacturers.Map<ManufacturerDto, Manufacturer>();
        }
    }
}
