using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Interfaces;
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Parameters
{
    /// <summary>
    /// The two already-selected lists are independent: one holds User objects, the other user
    /// names. Both lists, and LimitManufacturerManagersToManufacturers, stay null until assigned.
    /// Both DefaultButtonState properties are nullable and start null, since no value is assigned
    /// in this class.
    /// </summary>
    public class SelectUserParameter : IViewParameter
    {

        /// <summary>
        /// This enum value indicates the selection mode. 
        /// </summary>
        public GridSelectionMode GridSelectionMode { get; set; }


        /// <summary>
        /// This property can be used to indicate users which are alreay selected and need to be indicated in the grid.
        /// </summary>
        public IList<User> UsersWhichAreAlreadySelected { get; set; }


        /// <summary>
        /// This property can be used to indicate users which are alreay selected related to their user name and need to be indicated in the grid.
        /// </summary>
        public IList<string> UsersWhichAreAlreadySelectedByUserName { get; set; }

        public object CallingForm { get; set; }


        /// <summary>
        /// This property defines the default button state. It is false by default.
        /// It attaches itself on UsersWhichAreAlreadySelected and UsersWhichAreAlreadySelectedByUserName.
        /// </summary>
        public bool? DefaultButtonStateForSelectedUsers { get; set; }

        /// <summary>
        /// This property defines the default button state for deactivated users. It is true (shown) by default.
        /// </summary>
        public bool? DefaultButtonStateForDeactivated { get; set; }

        /// <summary>
        /// This is used to save the last search string. It is used to preselect a certain user.
        /// </summary>
        public string SearchTerm { get; set; }

        /// <summary>
        /// This is used to limit manufacturer managers to a specified manufacturer. This manufacturer is explicitly allowed to 
        /// 
        /// </summary>
        public List<int> LimitManufacturerManagersToManufacturers { get; set; }

    }
}
