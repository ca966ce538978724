/*
 * Result states that the parameter class writes as uppercase words into the status file.
 */
namespace Lanvolia.WcfClient.Plugins.Ruplan.Helpers
{
  enum Status
  {
    Ok,
    Error,
    Loading,
    Offline,
    Online,
    Selected,
    Cancel
  }
}
