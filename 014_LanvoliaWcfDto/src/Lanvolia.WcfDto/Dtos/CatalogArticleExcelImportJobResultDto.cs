/*
 * Extends JobResultDto with the column, device-class and match-code strings that an Excel catalog
 * article import reported as unknown, plus a flag for empty device classes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class CatalogArticleExcelImportJobResultDto : JobResultDto
    {
        /// <summary>
        /// The lists start empty so the job can append without null checks; DataContractSerializer
        /// bypasses this constructor when reading.
        /// </summary>
        public CatalogArticleExcelImportJobResultDto()
        {
            UnknownColumns = new List<string>();
            UnknownDeviceClasses = new List<string>();
            UnknownMatchCodes = new List<string>();
        }

        [DataMember(Order = 1)]
        public IList<string> UnknownColumns { get; set; }

        [DataMember(Order = 2)]
        public IList<string> UnknownDeviceClasses { get; set; }

        [DataMember(Order = 3)]
        public IList<string> UnknownMatchCodes { get; set; }

        [DataMember(Order = 4)]
        public bool IsAnyDeviceClassEmpty { get; set; }
    }
}
