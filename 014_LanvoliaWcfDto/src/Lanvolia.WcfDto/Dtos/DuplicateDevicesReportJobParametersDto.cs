/*
 * Parameters of a duplicate devices report job: the manufacturer ids to cover, an optional Oem id
 * that is null when not given, and whether empty article numbers are ignored.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class DuplicateDevicesReportJobParametersDto : JobParametersDto
    {
        [DataMember(Order = 1)]
        public IList<int> ManufacturerIds { get; set; }
        [DataMember(Order = 2)]
        public int? OemId { get; set; }
        [DataMember(Order = 3)]
        public bool IgnoreEmptyArticleNumbers { get; set; }
    }
}
