using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters.Routes;

namespace Lanvolia.WcfClient.Common.Parameters
{
    /// <summary>
    /// RouteToView and OemId stay null unless set, and Maximized starts false. OemId is nullable,
    /// so an absent id stays distinct from 0.
    /// </summary>
    public class MainShellParameter : IViewParameter
    {
        /// <summary>
        /// For special cases, you can give an view, which will be opened after showing the main shell.
        /// </summary>
        public RouteToViewParameter RouteToView { get; set; }

        /// <summary>
        /// If this is set to true (only in Einstellungen => Allgemein), the application always starts maximized.
        /// </summary>
        public bool Maximized { get; set; }

        ///<summary>
        ///Description of IViewParameter.CallingForm
        ///</summary>
        public object CallingForm { get; set; }

        /// <summary>
        /// This stores oem id when this application was called from our webshop.
        /// </summary>
        public int? OemId { get; set; }
    }
}
