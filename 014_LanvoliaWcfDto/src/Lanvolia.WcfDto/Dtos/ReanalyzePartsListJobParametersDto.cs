/*
 * Job parameters for a single parts list; the batch form is
 * ReanalyzeMultiplePartsListsJobParametersDto.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class ReanalyzePartsListJobParametersDto : JobParametersDto
    {
        [DataMember(Order = 1)]
        public PartsListToReanalyzeDto PartsList { get; set; }
    }
}
