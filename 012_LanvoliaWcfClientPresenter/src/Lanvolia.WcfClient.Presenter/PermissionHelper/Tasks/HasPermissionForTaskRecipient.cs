/*
 * Decides whether a task recipient may be removed, using the task's allowed functions, the
 * recipient count and the current user.
 */
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Presenter.PermissionHelper.Tasks
{
    public static class HasPermissionForTaskRecipients
    {
        public static bool Remove(Task task, TaskRecipient recipient, int recipientCount, TaskRecipient currentUser)
        {
            // A null recipient or null user gives false, and recipientCount must exceed 1, so a
            // sole recipient (count 1) is never removable.
            if (recipient != null && currentUser != null && task.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsAddingRecipientsAllowed) && recipientCount > 1)
            {
                // A default recipient may only be removed when its user Id equals the current
                // user's Id; any other recipient passes.
                if (recipient.IsDefault)
                {
                    return recipient.User.Id == currentUser.User.Id;
                }

                return true;
            }
            return false;
        }
    }
}
