/*
 * Allows a request-new-device task only for a selection of exactly one device that has no Id
 * value, and only when the user holds RequestDeviceTask.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Presenter.PermissionHelper.Devices
{
  public static class HasPermissionForRequestNewDeviceTask
  {
    public static bool Apply(IApplicationContextProvider applicationContextProvider, IList<Device> devices)
    {
      // A list of two devices fails at the Count check before any device is examined; the private
      // overload is reached only through here.
      return GlobalFunctions.ListIsNotEmptyAndNotNull(devices) && devices.Count == 1 && devices.All(device => Apply(applicationContextProvider, device));
    }

    private static bool Apply(IApplicationContextProvider applicationContextProvider, Device device)
    {
      // A device with an Id value fails here, and the user permission is then not read at all.
      return !device.Id.HasValue && applicationContextProvider.User.HasPermission(GlobalPermissionFunction.RequestDeviceTask);
    }
  }
}
