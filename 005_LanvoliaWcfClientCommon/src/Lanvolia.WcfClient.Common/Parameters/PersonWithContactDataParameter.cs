/*
 * Configures a view over a list of users: caption, edit and switch flags, a modal flag, an item
 * typed as IBaseItem for a status bar, and a Saved flag.
 */
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Interfaces;
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class PersonWithContactDataParameter: IViewParameter
    {
        public bool AllowSwitchEditMode { get; set; }

        public string Caption { get; set; }

        public bool EditMode { get; set; }

        public IBaseItem ItemForStatusBar { get; set; }

        /// <summary>
        /// Getter/Setter for ListOfUser
        /// </summary>
        public List<User> ListOfUser { get; set; }

        /// <summary>
        /// A plain bool, so it reads false until some code sets it.
        /// </summary>
        public bool Saved { get; set; }

        public bool ShowModal { get; set; }

        ///<summary>
        ///Description of IViewParameter.CallingForm
        ///</summary>
        public object CallingForm { get; set; }
    }
}
