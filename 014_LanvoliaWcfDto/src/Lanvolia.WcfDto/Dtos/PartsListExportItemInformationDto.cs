using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// Storage class for information needed while exporting parts list items into excel.
    /// </summary>
    [DataContract]
    public class PartsListExportItemInformationDto
    {
        /// <summary>
        /// the number of similar items in case of export with aggregated positions
        /// </summary>
        [DataMember(Order=101)]
        public int Count { get; set; }

        /// <summary>
        /// the lanvolia-id of the device for this item
        /// </summary>
        [DataMember(Order=102)]
        public int DeviceId { get; set; }
    }
}
