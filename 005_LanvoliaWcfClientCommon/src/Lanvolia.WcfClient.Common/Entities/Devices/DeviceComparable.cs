using Lanvolia.WcfClient.Common.Helpers;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Entities.Devices
{
    /// <summary>
    /// Entry that places a device in a comparable group.
    /// </summary>
    public class DeviceComparable : IBaseItem
    {
        public DeviceComparableGroup ComparableGroup { get; set; }

        /// <summary>
        ///     This device
        ///     is a comparable
        ///     for the composed device it is requested for.
        /// </summary>
        public Device Device { get; set; }

        #region IIdentity

        public int? Id { get; set; }

        #endregion

        #region IBaseItem

        public string ImageKey { get; private set; }

        public string Text { get; private set; }

        #endregion
    }
}
