/*
 * Holds an optional device ID, a universal approval flag and the calling form.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Devices
{
    using Interfaces;

    public class DeviceOrUniversalApprovalHistoryParameter : IViewParameter
    {
        public object CallingForm { get; set; }

        public int? DeviceId { get; set; }

        public bool IsUniversalApproval { get; set; }
    }
}
