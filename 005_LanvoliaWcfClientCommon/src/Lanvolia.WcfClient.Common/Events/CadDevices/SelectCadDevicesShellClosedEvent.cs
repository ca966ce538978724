/*
 * Prism aggregator event whose payload is a list of ComposedDevice objects.
 */
namespace Lanvolia.WcfClient.Common.Events.CadDevices
{
  using System.Collections.Generic;

  using Entities.Devices;

  using Microsoft.Practices.Prism.Events;

  public class SelectCadDevicesShellClosedEvent : CompositePresentationEvent<List<ComposedDevice>>
  {
  }
}
