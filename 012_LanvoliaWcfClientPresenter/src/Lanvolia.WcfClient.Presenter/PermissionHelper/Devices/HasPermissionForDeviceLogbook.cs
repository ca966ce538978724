/*
 * Decides whether a device's logbook may be created or updated, using only the manufacturer
 * permissions already attached to the device for the current user.
 */
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Presenter.PermissionHelper.Devices
{
  public static class HasPermissionForDeviceLogbook
  {
    public static bool CreateAndUpdate(Device device)
    {
      if (device.ManufacturerPermissionsForCurrentUser.Contains(ManufacturerPermissionFunction.CreateDeviceLogBook))
        return true;
      return false;
    }
  }
}
