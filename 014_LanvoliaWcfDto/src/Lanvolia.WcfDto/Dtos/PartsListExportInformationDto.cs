using System.Collections.Generic;
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// Storage class for informationen needed to export a parts list from the lanvolia
    /// </summary>
    [DataContract]
    public class PartsListExportInformationDto
    {
        /// <summary>
        /// DataContractSerializer does not run constructors, so a deserialized instance has a null
        /// Items when the sender omitted the element.
        /// </summary>
        public PartsListExportInformationDto()
        {
            // Gives callers that build an export in code an empty list to append to.
            Items = new List<PartsListExportItemInformationDto>();   
        }

        /// <summary>
        /// Informationen according to a <see cref="PartsListItemDto"/> needed to export a parts list from the lanvolia
        /// </summary>
        [DataMember(Order=101)]
        public List<PartsListExportItemInformationDto> Items { get; set; }

        /// <summary>
        /// the <see cref="ExcelVersionEnum"/> indicating the excel version to use for the export
        /// </summary>
        [DataMember(Order=102)]
        public ExcelVersionEnum ExcelVersion { get; set; }

        [DataMember(Order = 103)]
        public string DataLanguage { get; set; }

        [DataMember(Order = 104)]
        public string GuiLanguage { get; set; }
    }
}
