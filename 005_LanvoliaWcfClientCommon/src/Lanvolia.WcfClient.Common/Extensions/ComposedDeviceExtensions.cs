/*
 * Filters composed-device lists and classifies single devices by DeviceStatus and KindOfDevice;
 * the list filters reuse the per-device checks, which works because ComposedDevice items are
 * usable as Device. Each filter builds a new List and leaves the input untouched.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Extensions
{
    public static class ComposedDeviceExtensions
    {
        /// <summary>
        /// Keeps only entries whose KindOfDevice is Device or DeviceGroup, in input order; a null
        /// list makes LINQ throw.
        /// </summary>
        public static List<ComposedDevice> WithKindOfDevice(this IList<ComposedDevice> composedDevices)
        {
            return composedDevices.Where(c => c.IsDeviceOrDeviceGroupItem()).ToList();
        }

        /// <summary>
        /// Drops only Erroneous entries; Temporary ones are kept, unlike in
        /// ContainsTemporaryOrErroneousItems.
        /// </summary>
        public static List<ComposedDevice> WithoutDeviceStatusErroneous(this IList<ComposedDevice> composedDevices)
        {
            return composedDevices.Where(c => c.DeviceStatus != DeviceStatus.Erroneous).ToList();
        }

        /// <summary>
        /// True as soon as one entry is Erroneous or Temporary; an empty list yields false.
        /// </summary>
        public static bool ContainsTemporaryOrErroneousItems(this IList<ComposedDevice> composedDevices)
        {
            return composedDevices.Any(c => c.IsErroneousOrTemporaryItem());
        }

        public static bool IsActiveOrLockedItem(this Device device)
        {
            return device.DeviceStatus == DeviceStatus.Active || device.DeviceStatus == DeviceStatus.Locked;
        }

        public static bool IsDeviceOrDeviceGroupItem(this Device device)
        {
            return device.KindOfDevice == KindOfDevice.Device || device.KindOfDevice == KindOfDevice.DeviceGroup;
        }

        /// <summary>
        /// Determines whether a passed device is a temporary or an erroneous one.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <returns>
        /// 	<c>true</c> if device is a temporary or an erroneous one.
        /// </returns>
        public static bool IsErroneousOrTemporaryItem(this Device device)
        {
            return device.DeviceStatus == DeviceStatus.Erroneous || device.DeviceStatus == DeviceStatus.Temporary;
        }
    }
}
