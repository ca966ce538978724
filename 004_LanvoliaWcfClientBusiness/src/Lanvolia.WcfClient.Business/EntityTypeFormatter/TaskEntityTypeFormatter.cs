/*
 * Builds the status-bar details for a task entity, not a threading Task. Its icons and first label
 * come from the task type and status.
 */
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.StatusBarItemEntityFormatter;

namespace Lanvolia.WcfClient.Business.EntityTypeFormatter
{
    internal class TaskEntityTypeFormatter : SpecificEntityTypeFormatter<Task>
    {
        public TaskEntityTypeFormatter(
            IApplicationContextProvider applicationContextProvider
            )
            : base(applicationContextProvider)
        {
        }

        public override FormattedEntityDetails GetDetails(Task entity)
        {
            return new FormattedEntityDetails
            {
                Label1IconKey = "TaskType" + entity.TaskType,
                Label1Text = "TaskType" + entity.TaskType,
                Label2Text = entity.Id == null ? string.Empty : entity.Id.ToString(),
                Label3IconKey = "TaskStatus" + entity.TaskStatus
            };
        }
    }
}
