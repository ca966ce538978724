/*
 * Holds a success flag and a user name, together with the calling form, for a view.
 */
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class ChangePasswordSuccessParameter: IViewParameter 
    {
        public bool Success { get; set; }

        public string UserName { get; set; }

        public object CallingForm { get; set; }
    }
}
