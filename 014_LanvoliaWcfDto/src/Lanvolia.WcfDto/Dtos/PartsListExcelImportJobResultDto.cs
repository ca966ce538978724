/*
 * Result of an Excel parts list import, tag 3 under JobResultDto. It has separate slots for a
 * successful result and a failed result, and each slot may be null.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    [Serializable]
    public class PartsListExcelImportJobResultDto
        : JobResultDto
    {
        #region Properties

        [DataMember(Order = 1)]
        public SuccessfulPartsListImportResultDto Successful { get; set; }

        [DataMember(Order = 2)]
        public FailedPartsListImportResultDto Failed { get; set; }

        #endregion
    }
}
