using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters.Tasks
{
    /// <summary>
    /// Task here is the entity type from the imported namespace, not System.Threading.Tasks.Task.
    /// It stays null until set.
    /// </summary>
    public class ShowAccompanyingInquiryTasksParameter : IViewParameter
    {
        ///<summary>
        ///Gets/sets the InquiredTask
        ///</summary>
        public Task InquiredTask { get; set; }

        ///<summary>
        ///Description of IViewParameter.CallingForm
        ///</summary>
        public object CallingForm { get; set; }
    }
}
