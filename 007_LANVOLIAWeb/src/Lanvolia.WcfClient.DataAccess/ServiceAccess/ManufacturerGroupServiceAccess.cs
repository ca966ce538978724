/*
 * Forwards manufacturer group saves, deletions, membership changes and the combined
 * manufacturers-and-groups listing to the injected WCF manufacturer group service. Each method is
 * a single pass-through call whose result goes back unchanged; the exception is removal, which
 * reorders its two ids.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class ManufacturerGroupServiceAccess : IManufacturerGroupServiceAccess
    {
        private readonly IWcfManufacturerGroupService _manufacturerGroupService;

        public ManufacturerGroupServiceAccess(IWcfManufacturerGroupService manufacturerGroupService)
        {
            _manufacturerGroupService = manufacturerGroupService;
        }

        public ManufacturerGroupDto SaveManufacturerGroup(ManufacturerGroupDto groupDto)
        {
            return _manufacturerGroupService.SaveManufacturerGroup(groupDto);
        }

        public void DeleteManufacturerGroup(ManufacturerGroupDto groupDto)
        {
            _manufacturerGroupService.DeleteManufacturerGroup(groupDto);
        }

        public ManufacturersInGroupResponseDto GetManufacturersAndGroups()
        {
            return _manufacturerGroupService.GetManufacturersAndGroups();
        }

        public void RemoveManufacturerFromGroup(int manufacturerId, int parentId)
        {
            // The service expects the parent group id before the manufacturer id, the reverse of
            // this method's parameters. Both are ints, so a swap would compile silently.
            _manufacturerGroupService.RemoveManufacturerFromGroup(parentId, manufacturerId);
        }

        public IEnumerable<ManufacturerDto> TryAddManufacturersToManufacturerGroupAndReturnSuccessfullyAddedManufacturers(int nodeId, List<int> manufacturerIds)
        {
            return _manufacturerGroupService.TryAddManufacturersToManufacturerGroupAndReturnSuccessfullyAddedManufacturers(nodeId, manufacturerIds);
        }
    }
}
