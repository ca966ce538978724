using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Interfaces;
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Parameters.Tasks
{
    /// <summary>
    /// Devices stays null until assigned. An empty list is a separate case from null.
    /// </summary>
    public class TaskDeviceTaskParameter: IViewParameter
    {
        ///<summary>
        ///Getter/Setter for Device list
        ///</summary>
        public List<Device> Devices { get; set; }

        ///<summary>
        ///Description of IViewParameter.CallingForm
        ///</summary>
        public object CallingForm { get; set; }
    }
}
