/*
 * Null and shape guards that the device permission helpers run before they look at any user
 * permission.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Extensions;

namespace Lanvolia.WcfClient.Presenter.PermissionHelper.Devices
{
  public static class GlobalFunctions
  {
    public static bool ListIsNotEmptyAndNotNull(IList<Device> devices)
    {
      return devices != null && devices.Count > 0;
    }

    public static bool DeviceIsNotNullAndIsDeviceOrDeviceGroup(Device device)
    {
      // Evaluates left to right and stops at the first failure, so the Id and extension checks
      // never see a null device, and a device with a null Id fails.
      return device != null && device.Id != null && device.IsDeviceOrDeviceGroupItem();
    }
  }
}
