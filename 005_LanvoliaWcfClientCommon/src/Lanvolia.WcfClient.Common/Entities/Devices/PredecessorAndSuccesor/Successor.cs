/*
 * ImageKey hides, not overrides, the base member, so a base-typed reference returns the device's
 * key.
 */
using Lanvolia.WcfClient.Common.Entities.Devices;

namespace Lanvolia.WcfClient.Common.Entities.Devices.PredecessorAndSuccesor
{
    public class Successor:PredecessorOrSuccessor
    {
        #region Public Properties

        public string ImageKey
        {
            get
            {
                return "SuccessorDevice";
            }
        }

        #endregion
    }
}
