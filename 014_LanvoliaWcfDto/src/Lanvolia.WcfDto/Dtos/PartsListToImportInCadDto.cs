/*
 * Identifies a parts list to import from CAD by its name and the id of the node it goes under.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    [Serializable]
    public class PartsListToImportInCadDto
    {
        #region Properties

        [DataMember(Order = 1)]
        public string PartsListName { get; set; }

        [DataMember(Order = 2)]
        public int NodeId { get; set; }
        #endregion
    }
}
