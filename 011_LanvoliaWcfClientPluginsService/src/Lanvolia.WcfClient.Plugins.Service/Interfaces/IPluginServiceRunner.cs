/*
 * Declares the contract for starting the plugin service host.
 */
namespace Lanvolia.WcfClient.Plugins.Service.Interfaces
{
  public interface IPluginServiceRunner
  {
    void Run();
  }
}
