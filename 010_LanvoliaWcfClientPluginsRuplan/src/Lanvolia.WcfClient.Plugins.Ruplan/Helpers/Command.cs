/*
 * Names the operations a parameter file's command text can select; NoCommand covers empty or
 * unrecognized text.
 */
namespace Lanvolia.WcfClient.Plugins.Ruplan.Helpers
{
  internal enum Command
  {
    NoCommand,
    PartsList,
    OrderList,
    CableList,
    TerminalList,
    PlugList,
    CheckList,
    CheckStatus,
    SelectDevice,
    SelectNode,
    ShowDevice,
    SelectLanguage,
    CheckDeviceKeys,
    ClampDimensions
  }
}
