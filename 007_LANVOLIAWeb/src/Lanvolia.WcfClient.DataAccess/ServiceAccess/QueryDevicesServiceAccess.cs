/*
 * Sends device queries to two injected WCF services. Lookups by token, document, manufacturer,
 * node or search go to the device service and return its DeviceResponseDto as is. Composed device
 * lookups go to the composed device service with a fixed information selector, and the result is
 * materialized into a List.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    /// <summary>
    /// This class provides access to all query services.
    /// </summary>
    public class QueryDevicesServiceAccess : IQueryDevicesServiceAccess
    {
        /// <summary>
        /// Handles every query that returns DeviceResponseDto or DevicesForTokenResponseDto.
        /// </summary>
        private readonly IWcfDeviceService _wcfDeviceService;
        /// <summary>
        /// Used only by GetComposedDevicesByDeviceIds.
        /// </summary>
        private readonly IWcfComposedDeviceService _wcfComposedDeviceService;

        public QueryDevicesServiceAccess(IWcfDeviceService wcfDeviceService, IWcfComposedDeviceService wcfComposedDeviceService)
        {
            _wcfDeviceService = wcfDeviceService;
            _wcfComposedDeviceService = wcfComposedDeviceService;
        }

        public DevicesForTokenResponseDto GetDevicesForTokenValue(Guid tokenNr)
        {
            return _wcfDeviceService.GetDevicesForTokenValue(tokenNr);
        }

        public DeviceResponseDto GetAllDevices()
        {
            return _wcfDeviceService.GetAllDevices();
        }

        /// <summary>
        /// The parameter holds a list of document ids despite its singular name, and it is sent as
        /// a whole.
        /// </summary>
        public DeviceResponseDto GetDevicesByDocumentIds(List<int> documentId)
        {
            return _wcfDeviceService.GetDevicesByDocumentIds(documentId);
        }

        public DeviceResponseDto GetDevicesByManufacturerId(int manufacturerId)
        {
            return _wcfDeviceService.GetDevicesByManufacturerId(manufacturerId);
        }

        public DeviceResponseDto GetDevicesForNode(int nodeId)
        {
            return _wcfDeviceService.GetDevicesForNode(nodeId);
        }

        /// <summary>
        /// The SearchDto is passed through; any filtering it describes is applied by the service.
        /// </summary>
        public DeviceResponseDto SearchForDevices(SearchDto search)
        {
            return _wcfDeviceService.SearchForDevices(search);
        }

        /// <summary>
        /// Always passes AdditionalDeviceInformationSelectorEnum.Devices, so callers cannot choose
        /// another selector through this method. The service result is converted with ToList, which
        /// throws ArgumentNullException if the service returns null.
        /// </summary>
        public List<ComposedDeviceDto> GetComposedDevicesByDeviceIds(List<int> deviceIds)
        {
            return _wcfComposedDeviceService.GetComposedDevicesForDeviceIds(deviceIds, AdditionalDeviceInformationSelectorEnum.Devices).ToList();
        }
    }
}
