/*
 * Carries one universal approval: the node it is approved in, the article match values,
 * manufacturer and device class and type with their names, free texts, audit data and the current
 * user's permission lists. It extends BaseItemDto and is marked both Serializable and
 * DataContract. Both history entry DTOs embed it as their snapshot.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class UniversalApprovalDto : BaseItemDto
    {
        /// <summary>
        /// Nullable id of another universal approval; when unset it is null, not 0.
        /// </summary>
        [DataMember(Order = 1)]
        public int? ReferenceUniversalApprovalId { get; set; }

        /// <summary>
        /// The node's name path is sent as text beside the nullable node id, so it can be shown
        /// without resolving the id.
        /// </summary>
        [DataMember(Order = 2)]
        public int? ApprovedInNodeId { get; set; }
        [DataMember(Order = 3)]
        public string ApprovedInNodeNamePath { get; set; }

        [DataMember(Order=4)]
        public string ArticleNumber { get; set; }
        [DataMember(Order=5)]
        public string ArticleType { get; set; }
        [DataMember(Order=6)]
        public int? ManufacturerId { get; set; }
        [DataMember(Order=7)]
        public string ManufacturerName { get; set; }
        [DataMember(Order=8)]
        public string Standard { get; set; }
        /// <summary>
        /// Tells how the article match strings are to be read; UniversalApprovalFilterDto carries
        /// the same flag.
        /// </summary>
        [DataMember(Order=9)]
        public bool IsRegexPattern { get; set; }
        /// <summary>
        /// Permission lists for the current user; they are null unless filled and are not created
        /// empty by this class.
        /// </summary>
        [DataMember(Order = 10)]
        public IList<ManufacturerPermissionFunctionEnum> ManufacturerPermissionsForCurrentUser { get; set; }
        [DataMember(Order = 11)]
        public ManufacturerRankingEnum? ManufacturerRanking { get; set; }
        [DataMember(Order=12)]
        public int DeviceClassId { get; set; }
        [DataMember(Order = 13)]
        public string DeviceClassName { get; set; }
        [DataMember(Order = 14)]
        public int DeviceTypeId { get; set; }
        [DataMember(Order = 15)]
        public string DeviceTypeName { get; set; }
        [DataMember(Order=16)]
        public string Description { get; set; }
        [DataMember(Order=17)]
        public string Denomination { get; set; }
        [DataMember(Order=18)]
        public string Note { get; set; }
        [DataMember(Order=19)]
        public string Remark { get; set; }
        /// <summary>
        /// Audit members: both dates are non-nullable and default to DateTime.MinValue when unset,
        /// and user ids are sent together with user names.
        /// </summary>
        [DataMember(Order = 20)]
        public DateTime DateCreated { get; set; }
        [DataMember(Order = 21)]
        public DateTime DateUpdated { get; set; }
        [DataMember(Order = 22)]
        public int UserIdCreated { get; set; }
        [DataMember(Order = 23)]
        public int UserIdUpdated { get; set; }
        [DataMember(Order = 24)]
        public string UserNameCreated { get; set; }
        [DataMember(Order = 25)]
        public string UserNameUpdated { get; set; }
        /// <summary>
        /// Same-named flag as on UniversalApprovalFilterDto.
        /// </summary>
        [DataMember(Order = 26)]
        public bool AdditionallyApproveByArticleNumberAndArticleType { get; set; }
        [DataMember(Order = 27)]
        public IList<NodePermissionFunctionEnum> ApprovedInNodePermissionsForCurrentUser { get; set; }
    }
}
