using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters.Tasks
{
    /// <summary>
    /// Carries one task to edit. Task stays null until assigned.
    /// </summary>
    public class TaskEditQsTaskParameter: IViewParameter
    {
        /// <summary>
        /// Getter/Setter for QSCheckTask
        /// </summary>
        public QSCheckTask Task { get; set; }

        /// <summary>
        /// Description of IViewParameter.CallingForm
        /// </summary>
        public object CallingForm { get; set; }
    }
}
