/*
 * Carries one catalog article across the service boundary: identity and manufacturer data,
 * certificate strings, nullable dimensions and price, audit stamps and a list of typed properties.
 * Its members serialize in Order 1 to 36, after whatever BaseItemDto contributes. The Order
 * numbers fix the wire layout that both ends of the contract must agree on, so renumbering a
 * member changes that layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class CatalogArticleDto : BaseItemDto
    {
        /// <summary>
        /// Properties starts as an empty list so a newly built article can take properties at once.
        /// DataContractSerializer does not run this constructor when deserializing, so a received
        /// instance holds whatever the wire carried, which may be null.
        /// </summary>
        public CatalogArticleDto()
        {
            this.Properties = new List<CatalogArticlePropertyDto>();
        }

        [DataMember(Order = 1)]
        public String ArticleNumber { get; set; }

        [DataMember(Order = 2)]
        public String ArticleType { get; set; }

        [DataMember(Order = 3)]
        public int ManufacturerId { get; set; }

        [DataMember(Order = 4)]
        public String ManufacturerName { get; set; }

        [DataMember(Order = 5)]
        public String Standard { get; set; }

        [DataMember(Order = 6)]
        public String CertificateCCC { get; set; }

        [DataMember(Order = 7)]
        public String CertificateCE { get; set; }

        [DataMember(Order = 8)]
        public String CertificateCSA { get; set; }

        [DataMember(Order = 9)]
        public String CertificateUL { get; set; }

        /// <summary>
        /// This is set if the trade item was exported as device before
        /// </summary>
        [DataMember(Order = 10)]
        public int? DeviceId { get; set; }

        /// <summary>
        /// Non-nullable, so an unset creation date serializes as DateTime.MinValue rather than
        /// being left out.
        /// </summary>
        [DataMember(Order = 11)]
        public DateTime DateCreated { get; set; }

        [DataMember(Order = 12)]
        public DateTime DateUpdated { get; set; }

        /// <summary>
        /// The dimensions are nullable floats, so a missing measurement stays null and is not
        /// confused with a real value of zero.
        /// </summary>
        [DataMember(Order = 13)]
        public float? Depth { get; set; }

        [DataMember(Order = 14)]
        public String Description { get; set; }

        [DataMember(Order = 15)]
        public String Denomination { get; set; }

        [DataMember(Order = 16)]
        public int? DeviceClassId { get; set; }

        [DataMember(Order = 17)]
        public String DeviceClassName { get; set; }

        [DataMember(Order = 18)]
        public String DeviceTypeName { get; set; }

        [DataMember(Order = 19)]
        public float? Diameter { get; set; }

        [DataMember(Order = 20)]
        public float? Height { get; set; }

        [DataMember(Order = 21)]
        public float? Length { get; set; }

        /// <summary>
        /// Unlike Properties, this collection is not preset by the constructor, so code reading it
        /// must handle null.
        /// </summary>
        [DataMember(Order = 22)]
        public IList<ManufacturerPermissionFunctionEnum> ManufacturerPermissionsForCurrentUser { get; set; }

        [DataMember(Order = 23)]
        public ManufacturerRankingEnum ManufacturerRanking { get; set; }

        [DataMember(Order = 24)]
        public String Note { get; set; }

        [DataMember(Order = 25)]
        public int? PackingUnit { get; set; }

        [DataMember(Order = 26)]
        public String PerformanceLevel { get; set; }

        [DataMember(Order = 27)]
        public String Remark { get; set; }

        [DataMember(Order = 28)]
        public int UserIdCreated { get; set; }

        [DataMember(Order = 29)]
        public int UserIdUpdated { get; set; }

        [DataMember(Order = 30)]
        public String UserNameCreated { get; set; }

        [DataMember(Order = 31)]
        public String UserNameUpdated { get; set; }

        [DataMember(Order = 32)]
        public float? Width { get; set; }

        [DataMember(Order = 33)]
        public float? ListPriceInEuro { get; set; }

        [DataMember(Order = 34)]
        public String BarcodeValue { get; set; }

        [DataMember(Order = 35)]
        public String AdditionalManufacturerInformation { get; set; }

        /// <summary>
        /// Declared as a concrete List, unlike the IList members elsewhere. Its element type is the
        /// abstract CatalogArticlePropertyDto, whose KnownType and ProtoInclude attributes let
        /// string, number and virtual property subtypes share this one list.
        /// </summary>
        [DataMember(Order = 36)]
        public List<CatalogArticlePropertyDto> Properties { get; set; }
    }
}
