/*
 * Decides whether an MFL approval request may be raised for one device or a list. Each device must
 * pass the shared guard, carry a defined manufacturer ranking and not be deleted before the user's
 * AddDeviceToMflTask permission is checked.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Presenter.PermissionHelper.Devices
{
  public static class HasPermissionForRequestMflApprovalTask
  {
    public static bool Apply(IApplicationContextProvider applicationContextProvider, Device device)
    {
      if (GlobalFunctions.DeviceIsNotNullAndIsDeviceOrDeviceGroup(device) == false ||
          device.ManufacturerRanking == ManufacturerRanking.Undefined || device.DeviceStatus == DeviceStatus.Deleted)
        return false;

      return applicationContextProvider.User.HasPermission(GlobalPermissionFunction.AddDeviceToMflTask);
    }

    public static bool Apply(IApplicationContextProvider applicationContextProvider, IList<Device> devices)
    {
      // A list passes only if it has at least one device and every device passes, so three devices
      // with one deleted give false.
      return GlobalFunctions.ListIsNotEmptyAndNotNull(devices) && devices.All(device => Apply(applicationContextProvider, device));
    }
  }
}
