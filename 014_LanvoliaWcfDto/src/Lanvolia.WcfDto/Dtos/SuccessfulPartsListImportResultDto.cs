/*
 * The result of a parts list import: the imported list, the names of missing columns and a
 * summary.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class SuccessfulPartsListImportResultDto
    {
        /// <summary>
        /// MissingColumns starts empty. DataContractSerializer skips this constructor, so received
        /// instances rely on the wire data.
        /// </summary>
        public SuccessfulPartsListImportResultDto()
        {
            MissingColumns = new List<String>();
        }

        [DataMember(Order = 1)]
        public PartsListDto ImportedPartsList { get; set; }

        [DataMember(Order = 2)]
        public IList<String> MissingColumns { get; set; }
        
        [DataMember(Order = 3)]
        public PartsListImportSummaryDto Summary { get; set; }
    }
}
