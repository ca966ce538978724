using System;
using Lanvolia.WcfClient.Common.Entities.Devices;

namespace Lanvolia.WcfClient.Common.Entities.NodeLinks
{
    /// <summary>
    /// Describes ano nodedevicelink history entry wrapper
    /// </summary>
    public class NodeDeviceLinkHistoryEntry
    {
        /// <summary>
        /// The article number as extracted from the MultilingualElementNameTypeNumber or MultilingualElementNameRevisionId if available, otherwise Null
        /// </summary>
        public string ArticleNumber
        {
            get;
            set;
        }

        /// <summary>
        /// The change history changelog entry date created
        /// </summary>
        public DateTime ChangeLogDateCreated
        {
            // The dates read as DateTime.MinValue until assigned, because DateTime is
            // non-nullable.
            get;
            set;
        }

        /// <summary>
        /// The change history changelog entry date updated
        /// </summary>
        public DateTime ChangeLogDateUpdated
        {
            get;
            set;
        }

        /// <summary>
        /// The change history changelog entry username updated
        /// </summary>
        public string ChangeLogUserNameUpdated
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the respective device
        /// </summary>
        public Device Device
        {
            // Device and DeviceId are separate members that are set independently. Unlike the
            // action entry, this type holds no change state or CreatedAt.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the device id of the respective device
        /// </summary>
        public int DeviceId
        {
            get;
            set;
        }
    }
}
