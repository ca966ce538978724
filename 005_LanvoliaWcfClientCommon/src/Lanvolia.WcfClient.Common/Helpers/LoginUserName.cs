/*
 * Parses a login string that is either a plain user name or "user|loginAs" into trimmed parts.
 * Null input is treated as an empty name.
 */
namespace Lanvolia.WcfClient.Common.Helpers
{
    using System;

    public class LoginUserName
    {
        public LoginUserName(string loginUserName)
        {
            loginUserName = loginUserName ?? string.Empty;

            // Login as (from admin)
            if (loginUserName.IndexOf('|') != -1)
            {
                // Returning here keeps the plain-name assignment below from overwriting UserName.
                SplitLoginUserNameInUserNameAndLoginAsUserName(loginUserName);
                return;
            }

                UserName = loginUserName.Trim();
        }

        public string UserName { get; private set; }

        public string LoginAsUserName { get; private set; }

        public bool HasLoginAsUserName => !string.IsNullOrWhiteSpace(LoginAsUserName);

        private void SplitLoginUserNameInUserNameAndLoginAsUserName(string loginUserName)
        {
            // For example, " admin | bob " gives UserName "admin" and LoginAsUserName "bob". Text
            // after a second bar is ignored.
            var split = loginUserName.Split('|');

            UserName = split[0].Trim();
            LoginAsUserName = split[1].Trim();
        }
    }
}
