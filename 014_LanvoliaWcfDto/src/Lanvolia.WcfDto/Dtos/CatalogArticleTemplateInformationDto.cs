/*
 * Names an Excel version, a GUI language string and a manufacturer id for a catalog article
 * template.
 */
using System;
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class CatalogArticleTemplateInformationDto
    {
        [DataMember(Order = 1)] public ExcelVersionEnum ExcelVersion { get; set; }

        [DataMember(Order = 2)] public String GuiLanguage { get; set; }

        [DataMember(Order = 3)] public int ManufacturerId { get; set; }
    }
}
