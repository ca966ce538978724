/*
 * Defines device queries that return ComposedDevice lists by document, manufacturer, node, id
 * list, token or search columns. A few calls return id lists or edit information instead. Node and
 * cache lookups also come in awaitable, cancellable forms.
 */
namespace Lanvolia.WcfClient.Business.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using Lanvolia.WcfClient.Common.Entities.Devices;
    using Lanvolia.WcfClient.Common.Entities.Nodes;
    using Lanvolia.WcfClient.Common.Entities.Responses;
    using Lanvolia.WcfClient.Common.Enums;

    public interface IQueryDevicesService
    {
        List<ComposedDevice> GetAllDevices();

        /// <summary>
        /// The parameter is named in the singular but takes a list of document ids.
        /// </summary>
        List<ComposedDevice> GetDevicesByDocumentId(List<int> documentId);
        List<ComposedDevice> GetDevicesByManufacturerId(int manufacturerId);
        /// <summary>
        /// Returns devices and, through the out parameter, a list of nodes in the same call.
        /// </summary>
        List<ComposedDevice> GetDevicesForNode(int nodeId, out List<Node> nodes);

        DevicesForTokenResponse GetDevicesForTokenValue(Guid tokenNr);

        /// <summary>
        /// Each DeviceColumn key maps to the search text for that column, with a language string
        /// passed alongside.
        /// </summary>
        List<ComposedDevice> SearchForDevices(string language, Dictionary<DeviceColumn, string> columnValues);

        /// <summary>
        /// Takes all ids in one string, not a list.
        /// </summary>
        List<ComposedDevice> SearchForDevicesLanvoliaIDs(string language, string lanvoliaIDs);

        List<int> GetDeviceIdsForNode(int nodeId);

        List<ComposedDevice> GetComposedDevicesByDeviceIds(List<int> deviceIds);

        EditComposedDeviceInformationResponse GetInformationToEditComposedDevice(int deviceId);

        Task<EditComposedDeviceInformationResponse> GetInformationToEditComposedDeviceAsync(int deviceId, CancellationToken cancellationToken);

        /// <summary>
        /// By its name, refreshes a cache before returning the device; the sync query methods take
        /// no token.
        /// </summary>
        Task<ComposedDevice> UpdateCacheAndGetComposedDeviceByIdAsync(int deviceId, CancellationToken cancellationToken);
    }
}
