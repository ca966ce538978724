/*
 * Declares device lists per node: creating one from a node id and name, deleting, saving, listing
 * a node's lists, checking whether any exist, and reading a list's items as ComposedDevice.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;

namespace Lanvolia.WcfClient.Business.Interfaces
{
    public interface IDeviceListService
    {
        DeviceList AddDeviceList(int nodeId, string deviceListName);
        void DeleteDeviceList(DeviceList deviceList);
        IEnumerable<DeviceList> GetDeviceListsForNode(int nodeId);
        IEnumerable<ComposedDevice> GetAllDeviceListItemsForDeviceList(int deviceListId);
        DeviceList SaveDeviceList(DeviceList selectedDeviceList);
        bool HasDeviceListsForNode(int nodeId);
    }
}
