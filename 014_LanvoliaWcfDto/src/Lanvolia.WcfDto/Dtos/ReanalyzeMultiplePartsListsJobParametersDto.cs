/*
 * The batch form of ReanalyzePartsListJobParametersDto, holding many parts lists. The constructor
 * presets an empty list, but DataContractSerializer does not run it when deserializing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    [Serializable]
    public class ReanalyzeMultiplePartsListsJobParametersDto : JobParametersDto
    {
        public ReanalyzeMultiplePartsListsJobParametersDto()
        {
            PartsLists = new List<PartsListToReanalyzeDto>();
        }
        
        [DataMember(Order = 1)]
        public IList<PartsListToReanalyzeDto> PartsLists { get; set; }
    }
}
