/*
 * Treats two composed devices as equal when their Id and KindOfDevice both match; two null Ids
 * also count as equal.
 */
namespace Lanvolia.WcfClient.Common.EqualityComparer
{
  using System.Collections.Generic;

  using Entities.Devices;

  public class ComposedDeviceComparer : IEqualityComparer<ComposedDevice>
  {
    #region Public Methods and Operators

    public bool Equals(ComposedDevice x, ComposedDevice y)
    {
      return x.Id == y.Id && x.KindOfDevice == y.KindOfDevice;
    }

    public int GetHashCode(ComposedDevice obj)
    {
      // A null Id hashes as 0. E.g. Id 3 and kind value 2 give 3 * 251 + 2 = 755.
      return (obj.Id ?? 0) * 251 + (int)obj.KindOfDevice;
    }

    #endregion
  }
}
