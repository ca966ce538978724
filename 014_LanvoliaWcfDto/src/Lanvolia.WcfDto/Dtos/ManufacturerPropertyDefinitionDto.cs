/*
 * Describes one manufacturer property definition: a property name tied to an OEM id, with creation
 * and update stamps. DataContractSerializer writes BaseItemDto's members before a derived type's
 * members, so restarting Order at 1 here does not collide with the base.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    [Serializable]
    public class ManufacturerPropertyDefinitionDto
        : BaseItemDto
    {
        #region Properties

        [DataMember(Order = 1)]
        public string PropertyName { get; set; }

        [DataMember(Order = 2)]
        public int OemId { get; set; }

        [DataMember(Order = 3)]
        public DateTime DateCreated { get; set; }

        [DataMember(Order = 4)]
        public string UserNameCreated { get; set; }

        [DataMember(Order = 5)]
        public DateTime DateUpdated { get; set; }

        [DataMember(Order = 6)]
        public string UserNameUpdated { get; set; }

        #endregion

       
    }
}
