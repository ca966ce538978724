namespace Lanvolia.WcfClient.Business.Interfaces
{
    using System;

    using Lanvolia.WcfClient.Common.Entities.Users;

    /// <summary>
    /// ILoginService
    /// </summary>
    public interface ILoginService
    {
        /// <summary>
        /// The login.
        /// </summary>
        /// <param name="userName">
        /// The user name.
        /// </param>
        /// <param name="password">
        /// The password.
        /// </param>
        /// <param name="autoLoginTokenValue">
        /// The auto login token value.
        /// </param>
        /// <param name="systemUserNameAndDomain">
        /// The system user name and domain.
        /// </param>
        /// <param name="guiLanguage">
        /// The gui language.
        /// </param>
        /// <param name="servername">
        /// The servername.
        /// </param>
        void Login(string userName, string password, Guid? autoLoginTokenValue, string systemUserNameAndDomain, string guiLanguage, string servername);

        /// <summary>
        /// The logout.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        bool Logout();

        /// <summary>
        /// The request new password.
        /// </summary>
        /// <param name="username">
        /// The username.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        bool RequestNewPassword(string username);

        /// <summary>
        /// The register new user.
        /// </summary>
        /// <param name="contact">
        /// The contact.
        /// </param>
        void RegisterNewUser(ContactData contact);
    }
}
