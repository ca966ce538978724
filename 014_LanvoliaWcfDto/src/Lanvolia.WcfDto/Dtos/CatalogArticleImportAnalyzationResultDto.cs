using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// No constructor initializes the lists, so each may be null when the sender left it unset.
    /// </summary>
    [DataContract]
    public class CatalogArticleImportAnalyzationResultDto
    {
        /// <summary>
        /// Successful takes Order 1 here, which shifts the lists one position later than in
        /// CatalogArticleExcelImportJobResultDto.
        /// </summary>
        [DataMember(Order = 1)] public bool Successful { get; set; }

        /// <summary>
        ///     If deviceclasses of the catalog article are not found on the platform
        /// </summary>
        [DataMember(Order = 2)]
        public IList<String> UnknownDeviceClasses { get; set; }

        /// <summary>
        ///     All unknown columns found in the attachment
        /// </summary>
        [DataMember(Order = 3)]
        public IList<String> UnknownColumns { get; set; }

        /// <summary>
        ///     All unknown match codes
        /// </summary>
        [DataMember(Order = 4)]
        public IList<String> UnknownMatchCodes { get; set; }

        [DataMember(Order = 5)]
        public bool IsAnyDeviceClassEmpty { get; set; }
    }
}
