/*
 * Parameters for a CAD parts list import, tag 5 under JobParametersDto. They wrap a single
 * PartsListToImportInCadDto.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    [Serializable]
    public class PartsListCadImportJobParametersDto
        : JobParametersDto
    {
        #region Properties

        [DataMember(Order = 1)]
        public PartsListToImportInCadDto PartsList { get; set; }

        #endregion
    }
}
