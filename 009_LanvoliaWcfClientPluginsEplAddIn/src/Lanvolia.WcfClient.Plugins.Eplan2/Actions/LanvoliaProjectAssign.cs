/*
 * A menu action connects to the client and lets the user pick a node, preselecting the current
 * project's node. It then writes the node's id and name into the project properties and refreshes
 * the device selection filter when that setting is on.
 */
using Eplan.EplApi.ApplicationFramework;
using Eplan.EplApi.Base;
using Lanvolia.Common.Extensions;
using Lanvolia.WcfClient.Plugins.Eplan2.Data.Properties;
using Lanvolia.WcfClient.Plugins.Eplan2.EplAddin;
using Lanvolia.WcfClient.Plugins.Eplan2.LocalConfig;

namespace Lanvolia.WcfClient.Plugins.Eplan2.Actions
{
    // ReSharper disable once UnusedMember.Global
    internal class LanvoliaProjectAssign : ActionEnabledIfProjectOpen<LanvoliaProjectAssign>, IEplAction
    {
        public static string Description => Properties.Resources.ProjectIdAssign_Description;

        public static string MenuCaption => Properties.Resources.ProjectIdAssign_MenuCaption;

        public override bool Execute(ActionCallingContext ctx)
        {
            return Execute(() =>
            {
                EplanHelper.ResetLanguageConfig();

                var lanvoliaService = new LanvoliaService();

                // A failed connection returns true, while a cancelled selection below returns
                // false.
                if (!lanvoliaService.ConnectToLanvoliaClient())
                {
                    return true;
                }

                // The result is ignored, so node selection proceeds either way.
                lanvoliaService.EnsureNodeExists(onlyIfAssigned: true);

                var oldNode = EplanHelper.GetCurrentLanvoliaNodeId();

                // Zero is passed as the preselection when the project has no node yet.
                var nodeDto = lanvoliaService.ShowNodeSelection(oldNode ?? 0);
                if (nodeDto?.Id == null)
                {
                    return false;
                }

                var projectProperties = AddinConfiguration.ProjectProperties();
                // The key is the id prefixed with "M", so node 42 is stored as "M42".
                projectProperties.MflKey = "M" + nodeDto.Id;
                projectProperties.MflName = new MLString(nodeDto.NodeName.AsMultilanguageString());

                // The automatic filter update is off unless the local setting has been stored as
                // true.
                if (SettingsStorage.GetLocalSettings().Get(SettingsKeys.DeviceSelectionFilterAuto, false))
                {
                    EplanHelper.DeviceSelectionFilterUpdate();
                }

                return true;
            });
        }
    }
}
