/*
 * Holds the match patterns of a universal approval filter: a nullable manufacturer id and text
 * patterns for article number, article type, standard and denomination, plus the same two flags
 * that UniversalApprovalDto carries.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class UniversalApprovalFilterDto
    {
        /// <summary>
        /// Despite the name this is a nullable id, not a text pattern.
        /// </summary>
        [DataMember(Order = 1)]
        public int? ManufacturerIdPattern { get; set; }
        [DataMember(Order = 2)]
        public string ArticleNumberPattern { get; set; }
        [DataMember(Order = 3)]
        public string ArticleTypePattern { get; set; }
        [DataMember(Order = 4)]
        public string StandardPattern { get; set; }
        [DataMember(Order = 5)]
        public string DenominationPattern { get; set; }
        [DataMember(Order = 6)]
        public bool IsRegexPattern { get; set; }
        [DataMember(Order = 7)]
        public bool AdditionallyApproveByArticleNumberAndArticleType { get; set; }
    }
}
