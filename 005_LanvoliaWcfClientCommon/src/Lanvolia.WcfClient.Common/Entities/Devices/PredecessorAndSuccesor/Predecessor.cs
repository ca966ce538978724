/*
 * ImageKey hides the base member with a fixed key. It is not an override, so a
 * PredecessorOrSuccessor reference still returns the device's key.
 */
using Lanvolia.WcfClient.Common.Entities.Devices;

namespace Lanvolia.WcfClient.Common.Entities.Devices.PredecessorAndSuccesor
{
    public class Predecessor : PredecessorOrSuccessor
    {
        #region Public Properties

        public string ImageKey
        {
            get
            {
                return "PredecessorDevice";
            }
        }

        #endregion
    }
}
