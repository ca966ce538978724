using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters.Tasks
{
    /// <summary>
    /// Carries one notification task to edit. Task stays null until assigned.
    /// </summary>
    public class TaskEditPartsListNotificationTaskParameter: IViewParameter
    {
        /// <summary>
        /// Getter/Setter for PartsListNotificationTask
        /// </summary>
        public PartsListNotificationTask Task { get; set; }

        /// <summary>
        /// Description of IViewParameter.CallingForm
        /// </summary>
        public object CallingForm { get; set; }
    }
}
