using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    /// <summary>
    /// View parameter whose only payload is UserToPreselect. Both properties stay null unless the
    /// caller sets them.
    /// </summary>
    public class AdministrationParameter: IViewParameter
    {
        #region IViewParameter

        public string UserToPreselect { get; set; }

        #endregion

        #region Members

        /// <summary>
        /// Will be set. Later, the target view will be asked, if its ready for presentation, this will then be passed to it!
        /// </summary>
        public object CallingForm { get; set; }

        #endregion
    }
}
