/*
 * Diagnostic action that shows, in one message box, the simple names of the assemblies loaded in
 * the current AppDomain, sorted alphabetically, one per line.
 */
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Lanvolia.WcfClient.Plugins.Common;
using Evlevel.Common.Extensions;

using Eplan.EplApi.ApplicationFramework;
using Lanvolia.WcfClient.Plugins.Eplan2.EplAddin;

namespace Lanvolia.WcfClient.Plugins.Eplan2.Actions
{
    [Export(typeof(IEplAction))]
    class ShowLoadedAssemblies : ActionBase<ShowLoadedAssemblies>, IEplAction
    {
        #region properties

        public static string Description { get { return "Test action"; } }

        public static string MenuCaption { get { return "Test"; } }

        #endregion

        #region public methods

        public override bool Execute(ActionCallingContext ctx)
        {
            return Execute(() =>
            {
                var msg = new System.Text.StringBuilder();
                // Names are not deduplicated, so an assembly name loaded more than once appears
                // more than once. OrderBy uses the default string comparer.
                System.AppDomain.CurrentDomain.GetAssemblies().Select(x => x.GetName().Name).OrderBy(x => x).ForEach(x => msg.AppendLine(x));
                MessageBoxL.Show(msg.ToString(), Addin.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                // The lambda always returns true, so the action reports success.
                return true;
            });
        }

        #endregion
    }
}
