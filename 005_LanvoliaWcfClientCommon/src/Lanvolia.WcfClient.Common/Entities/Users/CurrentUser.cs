/*
 * Holds the state of the logged-in user: the user record, the user's own and default settings,
 * global permissions, user attributes, login and logout times, and the time left until the
 * password or the account expires. Id and Text both pass through to LoggedInUser, so LoggedInUser
 * must be set before either is used.
 */
namespace Lanvolia.WcfClient.Common.Entities.Users
{
    using System;
    using System.Collections.Generic;

    using Lanvolia.WcfClient.Common.Enums;

    public class CurrentUser
    {
        #region Public Properties

        public Entities.Settings.UserSetting ConfigData { get; set; }

        public Entities.Settings.UserSetting DefaultConfigData { get; set; }

        public IList<GlobalPermissionFunction> GlobalPermissionFunctions { get; set; }

        /// <summary>
        /// Reads LoggedInUser.Id and returns -1 when it is null. The setter writes straight into
        /// LoggedInUser.
        /// </summary>
        public int Id
        {
            get
            {
                return LoggedInUser.Id ?? -1;
            }
            set
            {
                LoggedInUser.Id = value;
            }
        }

        public DateTime? LastLoginAt { get; set; }

        public DateTime? LastLogoutAt { get; set; }

        public User LoggedInUser { get; set; }

        public string LoginAsFromUser { get; set; }

        public TimeSpan? PasswordExpiresIn { get; set; }

        public TimeSpan? AccountWillBeDeactivatedIn { get; set; }

        public string ImageKey
        {
            get
            {
                return "CurrentUser";
            }
        }

        public string Text
        {
            get { return LoggedInUser.Text; }
        }

        /// <summary>
        /// True as soon as LoginAsFromUser holds any non-whitespace text.
        /// </summary>
        public bool IsLoginAs
        {
            get { return !string.IsNullOrWhiteSpace(LoginAsFromUser); }
        }

        public List<UserAttribute> UserAttributes { get; set; }
        #endregion
    }
}
