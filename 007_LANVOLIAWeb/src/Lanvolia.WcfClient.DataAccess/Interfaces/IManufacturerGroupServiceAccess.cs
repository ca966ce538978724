/*
 * Declares manufacturer-group management with the same shape as IGroupServiceAccess, with
 * manufacturers in place of users.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Response;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IManufacturerGroupServiceAccess : IServiceAccess
    {
        ManufacturerGroupDto SaveManufacturerGroup(ManufacturerGroupDto groupDto);
        void DeleteManufacturerGroup(ManufacturerGroupDto groupDto);
        ManufacturersInGroupResponseDto GetManufacturersAndGroups();
        void RemoveManufacturerFromGroup(int manufacturerId, int parentId);
        /// <summary>
        /// Returns an IEnumerable that can hold fewer manufacturers than the ids passed in; read it
        /// rather than assuming all were added.
        /// </summary>
        IEnumerable<ManufacturerDto> TryAddManufacturersToManufacturerGroupAndReturnSuccessfullyAddedManufacturers(int nodeId, List<int> manufacturerIds);
    }
}
