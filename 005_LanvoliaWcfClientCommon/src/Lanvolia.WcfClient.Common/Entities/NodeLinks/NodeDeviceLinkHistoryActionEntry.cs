using System;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Entities.NodeLinks
{
    /// <summary>
    /// Describes a nodedevicelink history action entry wrapper
    /// </summary>
    public class NodeDeviceLinkHistoryActionEntry
    {
        /// <summary>
        /// The article number as extracted from the MultilingualElementNameTypeNumber or MultilingualElementNameRevisionId if available, otherwise Null
        /// </summary>
        public string ArticleNumber
        {
            // Stays null when neither name source is available, so callers must handle a missing
            // article number.
            get;
            set;
        }

        /// <summary>
        /// The change state extracted from the deserialized contained object
        /// </summary>
        public string ChangeLogChangeState
        {
            // Kept as a plain string here, while NodeDeviceLinkHistoryActionEntryWithDevice holds
            // the same state as MflHistoryChangeLogState.
            get;
            set;
        }

        /// <summary>
        /// The CreatedAt property extracted from the deserialized contained object
        /// </summary>
        public DateTime ChangeLogCreatedAt
        {
            // The DateTime members are non-nullable and read as DateTime.MinValue until assigned.
            get;
            set;
        }

        /// <summary>
        /// The change history changelog entry date created
        /// </summary>
        public DateTime ChangeLogDateCreated
        {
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
            // Device and DeviceId are set independently; nothing here keeps them consistent.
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
