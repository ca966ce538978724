using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters.Tasks
{
    /// <summary>
    /// Carries one task to edit. Task stays null until assigned.
    /// </summary>
    public class TaskEditTokenTaskParameter: IViewParameter
    {
        ///<summary>
        /// Getter/Setter for TokenTask
        ///</summary>
        public TokenTask Task { get; set; }

        ///<summary>
        ///Description of IViewParameter.CallingForm
        ///</summary>
        public object CallingForm { get; set; }
    }
}
