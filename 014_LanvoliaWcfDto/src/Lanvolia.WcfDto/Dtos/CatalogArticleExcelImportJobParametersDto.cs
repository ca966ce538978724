/*
 * Parameters for a catalog article Excel import job: the file name, the import settings, and an
 * optional download token that stays null when none is given.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class CatalogArticleExcelImportJobParametersDto : JobParametersDto
    {
        [DataMember(Order = 1)]
        public string Filename { get; set; }

        [DataMember(Order = 2)]
        public CatalogArticleImportSettingsDto CatalogArticleImportSettings { get; set; }

        [DataMember(Order = 3)]
        public Guid? DownloadToken { get; set; }
    }
}
