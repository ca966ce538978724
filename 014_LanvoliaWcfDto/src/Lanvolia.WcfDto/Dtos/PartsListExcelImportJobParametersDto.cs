/*
 * Parameters for an Excel parts list import, tag 4 under JobParametersDto: a file name, the target
 * node id and an optional download token, which is null when not set.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    [Serializable]
    public class PartsListExcelImportJobParametersDto
        : JobParametersDto
    {
        #region Properties

        [DataMember(Order = 1)]
        public string Filename { get; set; }

        [DataMember(Order = 2)]
        public int NodeId { get; set; }

        [DataMember(Order = 3)]
        public Guid? DownloadToken { get; set; }

        #endregion
    }
}
