using AutoMapper;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Products;

namespace Lanvolia.WcfClient.Common.Entities.Devices
{
    public class DeviceCartItem : ComposedDevice
    {
    }
}
