/*
 * Converts any sequence of Device subtypes into a filled list of ComposedDevice objects, using the
 * static AutoMapper mapper.
 */
using AutoMapper;
using Lanvolia.WcfClient.Common.Entities.Devices;
using System.Collections.Generic;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Business.Extensions
{
    public static class DeviceExtensions
    {
        public static IEnumerable<ComposedDevice> ConvertDevicesToComposedDevices<T>(this IEnumerable<T> devices) 
            where T: Device
        {
            var result = new List<ComposedDevice>();

            devices.ForEach(d =>
            {
                // The generic arguments fix the source as Device, so the Device-to-ComposedDevice
                // map is used whatever T is. The static Mapper must be configured before this
                // runs.
                result.Add(Mapper.Map<Device, ComposedDevice>(d));
            });

            return result;
        }
    }
}
