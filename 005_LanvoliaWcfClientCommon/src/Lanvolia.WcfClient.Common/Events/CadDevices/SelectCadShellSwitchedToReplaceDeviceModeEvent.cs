/*
 * Prism aggregator event whose payload is a single bool flag.
 */
namespace Lanvolia.WcfClient.Common.Events.CadDevices
{
  using Microsoft.Practices.Prism.Events;

  public class SelectCadShellSwitchedToReplaceDeviceModeEvent : CompositePresentationEvent<bool>
  {
  }
}
