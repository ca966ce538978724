// Stand-in of the Lanvolia server: IWcfManufacturerGroupService over the in-memory Store; calls belong to the Session's user.
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.Faults;
using Lanvolia.WcfDto.ServiceContract;

namespace LanvoliaServer.Services
{
    public class WcfManufacturerGroupService : IWcfManufacturerGroupService
    {
        public void DeleteManufacturerGroup(ManufacturerGroupDto dto) => Store.Delete(dto);

        public ManufacturersInGroupResponseDto GetManufacturersAndGroups() => new ManufacturersInGroupResponseDto { ManufacturerGroups = Store.All<ManufacturerGroupDto>().ToList(), Manufacturers = Store.All<ManufacturerDto>().ToList() };

        public void RemoveManufacturerFromGroup(int groupId, int manufacturerId) => Group(groupId).ChildrenManufacturerIds.Remove(manufacturerId);

        public ManufacturerGroupDto SaveManufacturerGroup(ManufacturerGroupDto dto)
        {
            dto.ChildrenManufacturerIds = dto.ChildrenManufacturerIds?.ToList() ?? new List<int>();
            dto.ChildrenGroupIds = dto.ChildrenGroupIds?.ToList() ?? new List<int>();
            return Store.Save(dto);
        }

        public IList<ManufacturerDto> TryAddManufacturersToManufacturerGroupAndReturnSuccessfullyAddedManufacturers(int groupId, IList<int> manufacturerIds)
        {
            ManufacturerGroupDto group = Group(groupId);
            var added = manufacturerIds.Where(id => !group.ChildrenManufacturerIds.Contains(id) && Store.Get<ManufacturerDto>(id) != null).ToList();
            added.ForEach(group.ChildrenManufacturerIds.Add);
            return added.Select(id => Store.Get<ManufacturerDto>(id)).ToList();
        }

        private static ManufacturerGroupDto Group(int id)
        {
            ManufacturerGroupDto group = Store.Get<ManufacturerGroupDto>(id) ?? throw new ArgumentException("Unknown manufacturer group " + id);
            group.ChildrenManufacturerIds = group.ChildrenManufacturerIds == null ? new List<int>() : group.ChildrenManufacturerIds.ToList();
            return group;
        }
    }
}
