/*
 * Input for a parts list report: the node id plus separate language strings for the data and for
 * the GUI.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class PartsListReportInformationDto
    {
        [DataMember(Order = 1)]
        public int NodeId { get; set; }
        [DataMember(Order = 2)]
        public string DataLanguage { get; set; }
        [DataMember(Order = 3)]
        public string GuiLanguage { get; set; }
    }
}
