/*
 * A plain name and value pair of strings; both stay null until assigned.
 */
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Entities.Devices
{
    public class DeviceCartItemUserFieldDescriptor
    {
        #region Public Properties

        public string FieldName { get; set; }

        public string FieldValue { get; set; }

        #endregion Public Properties
    }
}
