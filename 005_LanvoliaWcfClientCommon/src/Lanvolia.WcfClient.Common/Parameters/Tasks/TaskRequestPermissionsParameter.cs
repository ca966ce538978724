using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters.Tasks
{
    /// <summary>
    /// Node stays null until assigned.
    /// </summary>
    public class TaskRequestPermissionsParameter: IViewParameter
    {
        /// <summary>
        /// Getter/Setter for SelectedItem
        /// </summary>
        public Node Node { get; set; }

        /// <summary>
        /// Description of IViewParameter.CallingForm
        /// </summary>
        public object CallingForm { get; set; }
    }
}
