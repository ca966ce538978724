/*
 * Builds the status-bar details for a user: a user icon and label, the id, and the user name with
 * its tooltip key.
 */
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.StatusBarItemEntityFormatter;

namespace Lanvolia.WcfClient.Business.EntityTypeFormatter
{
    internal class UserEntityTypeFormatter : SpecificEntityTypeFormatter<User>
    {
        public UserEntityTypeFormatter(IApplicationContextProvider applicationContextProvider)
            : base(applicationContextProvider)
        {
        }

        public override FormattedEntityDetails GetDetails(User entity)
        {
            return new FormattedEntityDetails
            {
                Label1IconKey = "User",
                Label1Text = "LID_User",
                Label2Text = entity.Id == null ? string.Empty : entity.Id.ToString(),
                Label3Text = entity.UserName,
                Label3ToolTip = "TooltipText_UserName"
            };
        }
    }
}
