using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Lanvolia.WcfDto.Enums;


namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// This class is a data transfer object for class Lanvolia.BusinessLayer.Interfaces.BoundaryConditions.IPartsList.
    /// It inherits from class BaseItemDto and adds some more attributes.
    /// </summary>
    /// <remarks>
    /// Do not change this class.
    /// Any kind of changes may cause data loss in existing databases.
    /// This class maps the entity PartsList.
    /// </remarks>
    [DataContract]
    public class PartsListDto : BaseItemDto
    {

        /// <summary>
        /// Initializes a new instance of type PartsListDto.
        /// </summary>
        public PartsListDto()
        {
            // DataContractSerializer does not run this constructor when it deserializes. A
            // received instance can therefore still have PartsListItems set to null. The empty
            // list only applies to instances created in code, and the public setter can still
            // replace it with null. The NumberOf counters are separate members and are not
            // computed from this list here. An empty list can arrive next to non-zero counts, so
            // do not use PartsListItems.Count in their place.
            PartsListItems = new List<PartsListItemDto>();
        }


        /// <summary>
        /// The date when the partslist entity was created.
        /// </summary>
        [DataMember(Order=1)]
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// The date when the partslist entity was updated.
        /// </summary>
        [DataMember(Order=2)]
        public DateTime DateUpdated { get; set; }

        /// <summary>
        /// True, if no elements in PartsListItems exist with DeviceId = 0, and all the elements are either
        /// DeletedByManager = true, or DeletedByOem = true, or Device.BelongsToOem = true.
        /// </summary>
        [DataMember(Order=3)]
        public bool? IsValid { get; set; }

        /// <summary>
        /// The id of the node entity relation.
        /// </summary>
        [DataMember(Order=4)]
        public int NodeId { get; set; }

        /// <summary>
        /// The name of the node entity relation.
        /// </summary>
        [DataMember(Order=5)]
        public string NodeName { get; set; }

        /// <summary>
        /// The full name path of the node entity relation.
        /// </summary>
        [DataMember(Order=6)]
        public string NodeNamePath { get; set; }

        /// <summary>
        /// The number of PartsListItem child entities if the user is an OEM user.
        /// </summary>
        [DataMember(Order=7)]
        public int? NumberOfItems { get; set; }

        /// <summary>
        /// The name of the PartsList entity.
        /// </summary>
        [DataMember(Order=8)]
        public string PartsListName { get; set; }

        /// <summary>
        /// The type of the PartsList entity.
        /// </summary>
        [DataMember(Order=9)]
        public PartsListTypeEnum PartsListType { get; set; }

        /// <summary>
        /// True if the parts list is fluidic.
        /// </summary>
        [DataMember(Order=11)]
        public bool IsFluidic { get; set; }

        /// <summary>
        /// True if the parts list is mechanical.
        /// </summary>
        [DataMember(Order=12)]
        public bool IsMechanical { get; set; }

        /// <summary>
        /// True if the parts list is electrical.
        /// </summary>
        [DataMember(Order=13)]
        public bool IsElectrical { get; set; }

        /// <summary>
        /// The id of the user who created the partslist entity.
        /// </summary>
        [DataMember(Order=14)]
        public int UserIdCreated { get; set; }

        /// <summary>
        /// The id of the user who last updated the partslist entity.
        /// </summary>
        [DataMember(Order=15)]
        public int UserIdUpdated { get; set; }

        /// <summary>
        /// The user name with which the user has logged on who created the partslist entity.
        /// </summary>
        [DataMember(Order=16)]
        public string UserNameCreated { get; set; }

        /// <summary>
        /// The user name with which the user has logged on who created the partslist entity.
        /// </summary>
        [DataMember(Order=17)]
        public string UserNameUpdated { get; set; }

        /// <summary>
        /// True if the parts list is locked, so no more edits are possible.
        /// </summary>
        [DataMember(Order=18)]
        public bool IsLocked { get; set; }

        /// <summary>
        /// The name of a project the partslist can be assigned to.
        /// </summary>
        [DataMember(Order=19)]
        public string ProjectName { get; set; }

        /// <summary>
        /// The number of a project the partslist can be assigned to.
        /// </summary>
        [DataMember(Order=20)]
        public string ProjectNumber { get; set; }

        /// <summary>
        /// The name of the plant the partslist can be assigned to.
        /// </summary>
        [DataMember(Order=21)]
        public string PlantName { get; set; }

        /// <summary>
        /// The number of the plant the partslist can be assigned to.
        /// </summary>
        [DataMember(Order=22)]
        public string PlantNumber { get; set; }

        /// <summary>
        /// The category of the plant the partslist can be assigned to.
        /// </summary>
        [DataMember(Order=23)]
        public string PlantCategory { get; set; }

        /// <summary>
        /// The number of the plant the partslist can be assigned to.
        /// </summary>
        [DataMember(Order=24)]
        public string InventoryNumber { get; set; }

        /// <summary>
        /// The description of the parts list.
        /// </summary>
        [DataMember(Order=25)]
        public string Description { get; set; }

        /// <summary>
        /// The original name of the diagnosis manual which was the base for the parts list.
        /// </summary>
        [DataMember(Order=26)]
        public string PartsListManualDocumentName { get; set; }

        /// <summary>
        /// The date of the last move of this PartsList into 'State_Analyzed'.
        /// </summary>
        [DataMember(Order=27)]
        public DateTime? LastAnalyzationAt { get; set; }

        /// <summary>
        /// The user name with which the user has logged on who has moved this PartsList into 'State_Analyzed'.
        /// </summary>
        [DataMember(Order=28)]
        public string LastAnalyzationUserName { get; set; }

        /// <summary>
        /// The number of PartsListItem child entities if the user is an OEM user.
        /// </summary>
        [DataMember(Order=31)]
        public int? NumberOfUnappovedItems { get; set; }

        /// <summary>
        /// The number of PartsListItem child entities with an device count > 1 if the user is an OEM user.
        /// </summary>
        [DataMember(Order=32)]
        public int? NumberOfItemsWithInvalidDeviceCount { get; set; }

        /// <summary>
        /// The number of PartsListItem child entities which are unresolved.
        /// </summary>
        [DataMember(Order=33)]
        public int? NumberOfUnresolvedItems { get; set; }

        /// <summary>
        /// The number of PartsListItem child entities which are not approved.
        /// </summary>
        [DataMember(Order=34)]
        public int? NumberOfDifferntDevices { get; set; }

        /// <summary>
        /// The number of PartsListItem child entities which are not approved, and have an empty article number.
        /// </summary>
        [DataMember(Order=35)]
        public int? NumberOfDifferntDevicesWithAreNotApproved { get; set; }

        /// <summary>
        /// The number of PartsListItem child entities which are not approved, and have an empty article number.
        /// </summary>
        [DataMember(Order=36)]
        public int? NumberOfItemsWithEmptyArticleNumber { get; set; }

        /// <summary>
        /// The number of PartsListItem child entities which are not approved, have an empty article number and an empty a manufacturer name (unknown manufacturer ).
        /// </summary>
        [DataMember(Order=37)]
        public int? NumberOfDifferentUnknownManufacturers { get; set; }

        /// <summary>
        /// The parts list items owned by the current parts list.
        /// </summary>
        [DataMember(Order=38)]
        public IList<PartsListItemDto> PartsListItems { get; set; }

        /// <summary>
        /// True if the parts list verification by oem was requested.
        /// </summary>
        [DataMember(Order=39)]
        public bool IsPartsListVerificationByOemRequested { get; set; }

    }

}
