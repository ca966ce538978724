/*
 * Asks for a parts list template by Excel version and GUI language; orders 102 and 104 match the
 * same members on PartsListExportInformationDto.
 */
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class PartsListTemplateInformationDto
    {
        [DataMember(Order = 102)]
        public ExcelVersionEnum ExcelVersion { get; set; }
        [DataMember(Order = 104)]
        public string GuiLanguage { get; set; }
    }
}
