using Lanvolia.WcfClient.Common.Entities.Token;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters.Tasks
{
    /// <summary>
    /// Token stays null until assigned.
    /// </summary>
    public class TaskRequestTokenTaskParameter: IViewParameter
    {
        /// <summary>
        /// Getter/Setter for Token
        /// </summary>
        public Token Token { get; set; }
       
        /// <summary>
        /// Description of IViewParameter.CallingForm
        /// </summary>
        public object CallingForm { get; set; }
    }
}
