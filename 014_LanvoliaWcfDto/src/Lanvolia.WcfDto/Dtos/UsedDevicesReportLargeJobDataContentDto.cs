/*
 * Content of the used-devices report's large job data: the report's parts list items, on top of
 * LargeJobDataContentDto.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class UsedDevicesReportLargeJobDataContentDto : LargeJobDataContentDto
    {
        [DataMember(Order = 1)]
        public IList<PartsListItemDto> PartsListItems { get; set; }
    }
}
