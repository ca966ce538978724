/*
 * Carries only the calling form; unlike the new-device request parameter, it holds no node or
 * device.
 */
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters.Tasks
{
    public class TaskRequestNewManufacturerParameter: IViewParameter
    {
        /// <summary>
        /// Description of IViewParameter.CallingForm
        /// </summary>
        public object CallingForm { get; set; }
    }
}
