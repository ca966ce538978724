/*
 * Adds nothing to ComposedDevice; constructing one still needs loaded property definitions.
 */
using AutoMapper;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Entities.Devices
{
    public class DeviceCartItem : ComposedDevice
    {
    }
}
