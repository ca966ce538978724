namespace Lanvolia.WcfClient.Common.Entities.PartsLists
{
    using System;
    using Lanvolia.Common;
    using Lanvolia.WcfClient.Common.Enums;
    using Node = Entities.Nodes.Node;

    /// <summary>
    ///     Represents a information about count parts lists per node
    /// </summary>
    public class PartsListStatisticsPerNodeInformation
    {
        #region Public Properties

        /// <summary>
        ///     Gets or sets the node's id.
        /// </summary>
        public int NodeId { get; set; }

        /// <summary>
        /// Gets or sets the node name path.
        /// </summary>
        public MultilanguageString NodeNamePath { get; set; }

        /// <summary>
        /// Gets or sets the node name.
        /// </summary>
        public MultilanguageString NodeName { get; set; }

        /// <summary>
        /// Gets or sets the node equipment number.
        /// </summary>
        /// <value>
        /// The node equipment number.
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
        /// Gets or sets the date created.
        /// </summary>
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Gets or sets the no. of valid parts lists.
        /// </summary>
        public int NumberOfValidPartsLists { get; set; }
        
        /// <summary>
        /// Gets or sets the no. of invalid parts lists.
        /// </summary>
        public int NumberOfInvalidPartsLists { get; set; }

        #endregion
    }
}
