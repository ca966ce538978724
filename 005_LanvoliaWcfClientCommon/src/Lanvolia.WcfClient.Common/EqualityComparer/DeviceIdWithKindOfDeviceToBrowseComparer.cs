/*
 * Treats two device references as equal when both Id and KindOfDevice match, so they can be
 * deduplicated or used as keys.
 */
namespace Lanvolia.WcfClient.Common.EqualityComparer
{
  using System.Collections.Generic;

  using Entities.Devices;

  public class DeviceIdWithKindOfDeviceToBrowseComparer : IEqualityComparer<DeviceIdWithKindOfDeviceToBrowse>
  {
    #region Public Methods and Operators

    public bool Equals(DeviceIdWithKindOfDeviceToBrowse x, DeviceIdWithKindOfDeviceToBrowse y)
    {
      return x.Id == y.Id && x.KindOfDevice == y.KindOfDevice;
    }

    public int GetHashCode(DeviceIdWithKindOfDeviceToBrowse obj)
    {
      // Id is a plain int here. E.g. Id 10 and kind value 1 give 10 * 251 + 1 = 2511.
      return obj.Id * 251 + (int)obj.KindOfDevice;
    }

    #endregion
  }
}
