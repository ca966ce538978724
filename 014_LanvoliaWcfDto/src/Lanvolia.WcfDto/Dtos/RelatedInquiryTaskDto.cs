using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// The flag is a permission result, so the same task may carry different values for different
    /// users.
    /// </summary>
    [DataContract]
    public class RelatedInquiryTaskDto
    {
        [DataMember(Order=1)]
        public InquiryTaskDto InquiryTask { get; set; }
        /// <summary>
        /// Gibt an, ob die Berechtigung für ein Gerät ohne Freigabe im Knoten vorhanden ist. (für ManageProductsOfOtherMfrWithoutDeviceUpload)
        /// </summary>
        [DataMember(Order = 2)]
        public bool IsAllowedToQueryDetails { get; set; }
    }
}
