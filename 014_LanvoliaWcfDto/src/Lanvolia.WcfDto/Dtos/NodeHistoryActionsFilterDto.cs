/*
 * Filters by device ids and by universal approval ids. The lists are not preset, so both null and
 * empty can occur.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class NodeHistoryActionsFilterDto
    {
        [DataMember(Order = 1)]
        public IList<int> DeviceIds { get; set; }

        [DataMember(Order = 2)]
        public IList<int> UniversalApprovalIds { get; set; }
    }
}
