/*
 * EPLAN action that reloads the language configuration and then shows the Options dialog modally,
 * returning true once the dialog is closed.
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
    class ShowOptions : ActionBase<ShowOptions>, IEplAction
    {
        #region properties

        public static string Description { get { return Resources.ShowOptions_Description; } }

        public static string MenuCaption { get { return Resources.ShowOptions_MenuCaption; } }

        #endregion

        #region public methods

        public override bool Execute(ActionCallingContext ctx)
        {
            // This lambda is run by the base class's Execute. The language configuration is reset
            // before the dialog is created.
            return Execute(() =>
                {
                    // read language configuration from EPLAN registry
                    EplanHelper.ResetLanguageConfig();

                    // Settings should appear
                    using (var dlg = new Options())
                    {
                        // ShowDialog blocks until the user closes the dialog, and the using block
                        // disposes it afterwards.
                        dlg.ShowDialog();
                    }
                    return true;
                });
        } 

        #endregion
    }
}
