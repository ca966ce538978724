/*
 * Prism aggregator event whose payload is the selected CadDevice.
 */
namespace Lanvolia.WcfClient.Common.Events.CadDevices
{
  using Entities.Devices;

  using Microsoft.Practices.Prism.Events;

  public class CadDeviceSelectedEvent : CompositePresentationEvent<CadDevice>
  {
  }
}
