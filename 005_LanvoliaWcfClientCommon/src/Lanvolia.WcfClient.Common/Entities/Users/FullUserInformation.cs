/*
 * Bundles a user's contact data, session details and user attributes into one object.
 */
namespace Lanvolia.WcfClient.Common.Entities.Users
{

    public class FullUserInformation
    {
        #region Public Properties

        public ContactData ContactData { get; set; }

        public SessionDetails SessionDetails { get; set; }

        public System.Collections.Generic.List<Lanvolia.WcfClient.Common.Entities.UserAttribute> UserAttributes { get; set; }

        #endregion
    }
}
