using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters.Tasks
{
    /// <summary>
    /// Task and InquiredTask are separate and may both be null. Nothing here links them.
    /// </summary>
    public class TaskEditInquiryTaskParameter: IViewParameter
    {
        ///<summary>
        ///Getter/Setter for InquiryTask
        ///</summary>
        public InquiryTask Task { get; set; }

        ///<summary>
        ///Getter/Setter for InquiredTask
        ///</summary>
        public Task InquiredTask { get; set; }

        ///<summary>
        ///Description of IViewParameter.CallingForm
        ///</summary>
        public object CallingForm { get; set; }
    }
}
