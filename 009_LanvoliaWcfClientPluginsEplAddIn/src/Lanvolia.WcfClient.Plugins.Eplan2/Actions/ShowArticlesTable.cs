/*
 * EPLAN action derived from ActionEnabledIfProjectOpen. It reloads the language configuration,
 * connects to the LANVOLIA server and then shows the ProjectArticlesTable dialog modally.
 */
using System.ComponentModel.Composition;

using Eplan.EplApi.ApplicationFramework;
using Lanvolia.WcfClient.Plugins.Eplan2.Data;
using Lanvolia.WcfClient.Plugins.Eplan2.EplAddin;
using Lanvolia.WcfClient.Plugins.Eplan2.Properties;

using Lanvolia.WcfClient.Plugins.Eplan2.Dialogs;

namespace Lanvolia.WcfClient.Plugins.Eplan2.Actions
{
    [Export(typeof(IEplAction))]
    class ShowArticlesTable : ActionEnabledIfProjectOpen<ShowArticlesTable>, IEplAction
    {
        #region properties

        public static string Description { get { return Resources.ShowArticlesTable_Description; } }

        public static string MenuCaption { get { return Resources.ShowArticlesTable_MenuCaption; } }

        #endregion

        #region public methods

        public override bool Execute(ActionCallingContext ctx)
        {
            // This lambda is run by the base class's Execute. It returns true on every path,
            // including a failed connection.
            return Execute(() =>
            {
                // read language configuration from EPLAN registry
                EplanHelper.ResetLanguageConfig();

                var lanvoliaService = new LanvoliaService();

                // Connect to LANVOLIA server
                if (!lanvoliaService.ConnectToLanvoliaClient())
                    return true;

                // Show the device search and matching dialog, here simply the projects device list
                using (var dlg = new ProjectArticlesTable())
                {
                    // ShowDialog blocks until the dialog closes, and the using block then disposes
                    // it.
                    dlg.ShowDialog();
                }

                // End of the action
                return true;
            });
        }

        #endregion
    }
}
