/*
 * Bundles one node with its parts lists and their items, plus an inherited device property
 * definition and equipment and sub-equipment names, so all of it travels as one data contract.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class NodeWithPartsListsAndPartsListItemsDto
    {
        [DataMember(Order = 1)]
        public NodeDto Node { get; set; }
        [DataMember(Order = 2)]
        public DevicePropertyDefinitionDto InheritedDevicePropertyDefinition { get; set; }
        [DataMember(Order = 3)]
        public string EquipmentName { get; set; }
        [DataMember(Order = 4)]
        public string SubEquipmentName { get; set; }
        /// <summary>
        /// Each entry pairs a parts list with its items; the constructor does not create this list,
        /// so it stays null unless a caller sets it.
        /// </summary>
        [DataMember(Order = 5)]
        public IList<PartsListWithPartsListItemsDto> PartsListsWithPartsListItems { get; set; }
    }
}
