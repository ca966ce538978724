/*
 * Describes an outgoing mail by its subject, body and format, and by the users it goes to.
 */
namespace Lanvolia.WcfClient.Common.Entities
{
    using System.Collections.Generic;

    using Lanvolia.WcfClient.Common.Entities.Users;
    using Lanvolia.WcfClient.Common.Enums;

    public class SendMailRequest
    {
        #region Public Properties

        public string Body { get; set; }

        public string Subject { get; set; }

        /// <summary>
        /// Recipients are User objects, not raw address strings.
        /// </summary>
        public IList<User> To { get; set; }

        public MailFormat MailFormat { get; set; }

        #endregion
    }
}
