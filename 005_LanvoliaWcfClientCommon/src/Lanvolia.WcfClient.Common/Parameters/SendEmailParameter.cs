using Lanvolia.WcfClient.Common.Interfaces;
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Parameters
{
    /// <summary>
    /// UserIds stays null until assigned. Nothing here filters duplicates out of the list.
    /// </summary>
    public class SendEmailParameter: IViewParameter
    {
        /// <summary>
        /// Getter/Setter for UserIds
        /// </summary>
        public List<int> UserIds { get; set; }

        ///<summary>
        ///Description of IViewParameter.CallingForm
        ///</summary>
        public object CallingForm { get; set; }
    }
}
