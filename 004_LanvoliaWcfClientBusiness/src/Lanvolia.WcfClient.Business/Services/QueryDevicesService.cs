/*
 * Queries devices from the access layer and turns the DTOs into ComposedDevice entities for the
 * client. Most list queries share one path: the access call returns a DeviceResponseDto, its
 * Devices pass through the cache-and-lazy-load object, and the result is mapped. Node queries also
 * attach node-device links, add universal approvals and rebuild node names. Edit lookups refresh
 * the cache when the device still exists. The async methods wrap the synchronous work in Task.Run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Lanvolia.WcfClient.Business.Caching;
using Lanvolia.WcfClient.Business.Extensions;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Responses;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Response;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Business.Services
{
    public class QueryDevicesService : ServiceBase, IQueryDevicesService
    {
        private readonly IQueryDevicesServiceAccess _queryDevicesServiceAccess;
        private readonly IComposedDeviceInformationServiceAccess _composedDeviceInformationServiceAccess;
        /// <summary>
        /// This is the shared device cache. Device lists from the access layer go through its
        /// Devices method before mapping, and edit lookups push live devices into it.
        /// </summary>
        private readonly ICacheAndLazyLoadDevices _cacheAndLazyLoadDevices;

        public QueryDevicesService(
            IQueryDevicesServiceAccess queryDevicesServiceAccess,
            IComposedDeviceInformationServiceAccess composedDeviceInformationServiceAccess,
            ICacheAndLazyLoadDevices cacheAndLazyLoadDevices)
        {
            _queryDevicesServiceAccess = queryDevicesServiceAccess;
            _composedDeviceInformationServiceAccess = composedDeviceInformationServiceAccess;
            _cacheAndLazyLoadDevices = cacheAndLazyLoadDevices;
        }

        public DevicesForTokenResponse GetDevicesForTokenValue(Guid tokenNr)
        {
            var response = _queryDevicesServiceAccess.GetDevicesForTokenValue(tokenNr);
            // Token results are mapped by a helper that is handed the cache, not by the shared
            // path the list queries use.
            return MappingExtensionsForToken.MapToDevicesForTokenResponse(response, _cacheAndLazyLoadDevices);
        }

        public List<ComposedDevice> GetAllDevices()
        {
            // The lambda defers the access call so that ExecuteAndRetrieveComposedDevices can run
            // it and route its Devices through the cache.
            var deviceDtos = ExecuteAndRetrieveComposedDevices(() => _queryDevicesServiceAccess.GetAllDevices());
            return MappingExtensions.MapToComposedDevices(deviceDtos).ToList();
        }

        public List<ComposedDevice> GetDevicesByDocumentId(List<int> documentId)
        {
            var deviceDtos = ExecuteAndRetrieveComposedDevices(() => _queryDevicesServiceAccess.GetDevicesByDocumentIds(documentId));
            return MappingExtensions.MapToComposedDevices(deviceDtos).ToList();
        }

        public List<ComposedDevice> GetDevicesByManufacturerId(int manufacturerId)
        {
            var deviceDtos = ExecuteAndRetrieveComposedDevices(() => _queryDevicesServiceAccess.GetDevicesByManufacturerId(manufacturerId));
            return MappingExtensions.MapToComposedDevices(deviceDtos).ToList();
        }

        /// <summary>
        /// The order of steps matters. Links are attached to the cached DTOs before mapping, and
        /// approvals are appended after the mapped devices. Node names are restored only once both
        /// the device list and the node list exist. The node list is returned through the out
        /// parameter alongside the devices.
        /// </summary>
        public List<ComposedDevice> GetDevicesForNode(int nodeId, out List<Node> nodes)
        {
            var response = _queryDevicesServiceAccess.GetDevicesForNode(nodeId);
            var deviceDtos = _cacheAndLazyLoadDevices.Devices(response.Devices);
            MappingExtensions.AttachNodeDeviceLinks(deviceDtos, response.NodeDeviceLinks);

            var devices = MappingExtensions.MapToComposedDevices(deviceDtos).ToList();
            devices.AddRange(MappingExtensions.MapToUniversalApprovals(response.UniversalApprovals));

            var nodeList = MappingExtensions.MapToNodes(response.Nodes).ToList();
            ComposedDeviceExtensions.RestoreNodesAndNodeNamesUsing(devices, nodeList);

            nodes = nodeList;
            return devices;
        }

        public List<ComposedDevice> SearchForDevices(string language, Dictionary<DeviceColumn, string> columnValues)
        {
            // Each column/value pair becomes one search term, with the client column enum mapped
            // to the wire enum. An empty dictionary sends a search with no terms.
            var search = new ExtendedSearchDto
            {
                LanguageCode = language,
                SearchTerms = columnValues.Select(x => new SearchTermDto
                {
                    DeviceColumn = Mapper.Map<DeviceColumn, WcfDto.Enums.DeviceColumnEnum>(x.Key),
                    Value = x.Value
                }).ToList()
            };

            var deviceDtos = ExecuteAndRetrieveComposedDevices(() => _queryDevicesServiceAccess.SearchForDevices(search));
            return MappingExtensions.MapToComposedDevices(deviceDtos).ToList();
        }

        public List<ComposedDevice> SearchForDevicesLanvoliaIDs(string language, string lanvoliaIDs)
        {
            var search = new DeviceIdsSearchDto
            {
                LanguageCode = language,
                DeviceIdsSearchText = lanvoliaIDs
            };

            // This calls the same SearchForDevices access method name as the column search, but
            // passes a DeviceIdsSearchDto instead of an ExtendedSearchDto.
            var deviceDtos = ExecuteAndRetrieveComposedDevices(() => _queryDevicesServiceAccess.SearchForDevices(search));
            return MappingExtensions.MapToComposedDevices(deviceDtos).ToList();
        }

        public List<int> GetDeviceIdsForNode(int nodeId)
        {
            // This reuses the node query but skips the cache, link attachment and mapping, because
            // only ids are needed.
            var devices = ListExtensions.EmptyListIfNull(_queryDevicesServiceAccess.GetDevicesForNode(nodeId).Devices);
            // A device without an Id contributes 0, since GetValueOrDefault returns the default
            // for a null int.
            return devices.Select(d => d.Id.GetValueOrDefault()).ToList();
        }

        public List<ComposedDevice> GetComposedDevicesByDeviceIds(List<int> deviceIds)
        {
            var deviceDtos = _queryDevicesServiceAccess.GetComposedDevicesByDeviceIds(deviceIds);
            // Here the access call returns the device DTOs directly rather than a response
            // wrapper. They still pass through the cache before mapping.
            return MappingExtensions.MapToComposedDevices(_cacheAndLazyLoadDevices.Devices(deviceDtos)).ToList();
        }

        public async Task<ComposedDevice> UpdateCacheAndGetComposedDeviceByIdAsync(int deviceId, CancellationToken cancellationToken)
        {
            return await Task.Run(() =>
            {
                // The single id is wrapped in a list for the cache's query-and-store call. First
                // throws if no device comes back for that id.
                var deviceDtos = _cacheAndLazyLoadDevices.QueryAndCacheDevicesById(EnumerableExtensions.AsList(deviceId));
                return MappingExtensions.MapToComposedDevices(deviceDtos).First();
            }, cancellationToken);
        }

        public EditComposedDeviceInformationResponse GetInformationToEditComposedDevice(int deviceId)
        {
            var responseDto = _composedDeviceInformationServiceAccess.GetInformationToEditComposedDevice(deviceId);
            // Only a live device is written into the cache, and a deleted one is left out.
            if (!responseDto.MaybeDevice.IsDeleted)
            {
                _cacheAndLazyLoadDevices.UpdateDevices(new List<ComposedDeviceDto> { responseDto.MaybeDevice.ExistingDevice });
            }

            ComposedDevice composedDevice;
            if (responseDto.MaybeDevice.IsDeleted)
            {
                // A deleted device is mapped from its inner DeviceDto and flagged Deleted
                // explicitly.
                composedDevice = Mapper.Map<DeviceDto, ComposedDevice>(responseDto.MaybeDevice.DeletedDevice.Device);
                composedDevice.DeviceStatus = DeviceStatus.Deleted;
            }
            else
            {
                composedDevice = Mapper.Map<ComposedDeviceDto, ComposedDevice>(responseDto.MaybeDevice.ExistingDevice);
            }

            // The general mapping runs first. ComposedDevice and IsDeleted are then set by hand,
            // overwriting whatever the mapper produced for them.
            var response = Mapper.Map<EditComposedDeviceInformationResponseDto, EditComposedDeviceInformationResponse>(responseDto);
            response.ComposedDevice = composedDevice;
            response.IsDeleted = responseDto.MaybeDevice.IsDeleted;
            return response;
        }

        public async Task<EditComposedDeviceInformationResponse> GetInformationToEditComposedDeviceAsync(int deviceId, CancellationToken cancellationToken)
        {
            // Cancelling the token only prevents the start. It does not stop the access call once
            // it is running.
            return await Task.Run(() => GetInformationToEditComposedDevice(deviceId), cancellationToken);
        }

        /// <summary>
        /// Runs the deferred access call and returns its Devices as seen through the cache, leaving
        /// the mapping to the caller.
        /// </summary>
        private IEnumerable<ComposedDeviceDto> ExecuteAndRetrieveComposedDevices(Func<DeviceResponseDto> func)
        {
            var response = func();
            return _cacheAndLazyLoadDevices.Devices(response.Devices);
        }
    }
}
