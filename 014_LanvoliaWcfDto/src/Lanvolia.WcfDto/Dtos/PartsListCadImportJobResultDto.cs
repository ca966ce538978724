/*
 * Result of a CAD parts list import, tag 6 under JobResultDto. It returns the imported parts list
 * together with a summary of item counts.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    [Serializable]
    public class PartsListCadImportJobResultDto
        : JobResultDto
    {
        #region Properties

        [DataMember(Order = 1)]
        public PartsListDto ImportedPartsList { get; set; }

        [DataMember(Order = 2)]
        public PartsListImportSummaryDto Summary { get; set; }

        #endregion
    }
}
