/*
 * Result of a nodes import: two failure flags, the number of import entries and the per-node
 * results. Because DataContractSerializer skips initializers, a deserialized result that lacks
 * ImportedNodes has a null list.
 */
using System.ServiceModel;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class NodesImporterResultDto
    {
        #region Fields

        [DataMember(Order = 1)]
        public bool InvalidNodesTemplate { get; set; }

        [DataMember(Order = 2)]
        public bool InvalidNodeTypesWereUsed { get; set; }

        [DataMember(Order = 3)]
        public int NumberOfImportEntries { get; set; }

        [DataMember(Order = 4)]
        public IList<ImportedNodeResultDto> ImportedNodes { get; set; } = new List<ImportedNodeResultDto>();
        #endregion
    }
}
