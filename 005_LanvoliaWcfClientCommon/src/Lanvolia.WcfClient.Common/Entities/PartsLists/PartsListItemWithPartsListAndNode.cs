namespace Lanvolia.WcfClient.Common.Entities.PartsLists
{
    using System;
    using Lanvolia.Common;
    using Lanvolia.WcfClient.Common.Enums;

    /// <summary>
    /// Extends a parts list item with fields taken from its parts list and its node, so a single
    /// object carries the item, its list and its node.
    /// </summary>
    public class PartsListItemWithPartsListAndNode : PartsListItem
    {
        /// <summary>
        /// Gets or sets the date created of the parts list.
        /// </summary>
        /// <value>
        /// The date created of the parts list.
        /// </value>
        public DateTime PartsListDateCreated { get; set; }

        /// <summary>
        /// Gets or sets the full path to the node.
        /// </summary>
        /// <value>
        /// The full path to the node.
        /// </value>
        public MultilanguageString NodeNamePath { get; set; }

        /// <summary>
        /// Gets or sets the full path to the equipment node.
        /// </summary>
        /// <value>
        /// The full path to the equipment node.
        /// </value>
        public MultilanguageString EquipmentName { get; set; }

        /// <summary>
        /// Gets or sets the full path to the subequipment node.
        /// </summary>
        /// <value>
        /// The full path to the subequipment node.
        /// </value>
        public MultilanguageString SubEquipmentName { get; set; }

        /// <summary>
        /// Gets or sets the equipment number of the node.
        /// </summary>
        /// <value>
        /// The equipment number of the node.
        /// </value>
        public string NodeEquipmentNumber { get; set; }

        /// <summary>
        /// Gets or sets the type of the node.
        /// </summary>
        /// <value>
        /// The type of the node.
        /// </value>
        public NodeType NodeType { get; set; }

        /// <summary>
        /// Gets or sets the name of the node.
        /// </summary>
        /// <value>
        /// The name of the node.
        /// </value>
        public MultilanguageString NodeName { get; set; }

        /// <summary>
        /// Gets a value indicating whether parts list is valid for approvals.
        /// </summary>
        /// <value>
        /// The valid.
        /// </value>
        public bool? IsValid { get; set; }

        /// <summary>
        /// Gets or sets the name of the device property.
        /// </summary>
        /// <value>
        /// The name of the device property.
        /// </value>
        public string DevicePropertyName { get; set; }

        /// <summary>
        /// Gets or sets the device property value.
        /// </summary>
        /// <value>
        /// The device property value.
        /// </value>
        public string DevicePropertyValue { get; set; }

        /// <summary>
        /// Independent flags copied per item. More than one, or none, may be true.
        /// </summary>
        public bool IsFluidic { get; set; }
        public bool IsMechanical { get; set; }
        public bool IsElectrical { get; set; }

        /// <summary>
        /// Type of the owning parts list, carried here so the item can be sorted or filtered by
        /// list type on its own.
        /// </summary>
        public PartslistType PartsListType { get; set; }
    }
}
