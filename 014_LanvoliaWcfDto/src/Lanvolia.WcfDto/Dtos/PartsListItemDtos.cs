/*
 * Represents one parts-list row. It holds the Import* strings, device tag segments, consolidated
 * manufacturer and article data, nullable status enums, counts, and links to a device and a parts
 * list. PartsListValidationItemDto extends it through protobuf subtype tag 1. The fields here
 * start at Order 1001, so their protobuf field numbers stay clear of that tag. ToString joins
 * three identifying fields into one short label.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    using Lanvolia.WcfDto.Enums;

    [DataContract]
    [ProtoInclude(1, typeof(PartsListValidationItemDto))]
    [KnownType(typeof(PartsListValidationItemDto))]
    public class PartsListItemDto : BaseItemDto
    {
        [DataMember(Order = 1001)]
        public ComposedDeviceDto ComposedDevice { get; set; }

        /// <summary>
        /// Every Import* field is a string, even counts and quantities such as ImportDeviceCount
        /// and ImportUnitOfQuantityValue, so no parsing or range check happens at this layer.
        /// </summary>
        [DataMember(Order = 1002)]
        public string ImportManufacturerName { get; set; }

        [DataMember(Order = 1003)]
        public string ImportArticleNumber { get; set; }

        [DataMember(Order = 1004)]
        public string ImportArticleType { get; set; }

        [DataMember(Order = 1005)]
        public string ImportDescription { get; set; }

        [DataMember(Order = 1006)]
        public string ImportDenomination { get; set; }

        [DataMember(Order = 1007)]
        public string ImportStandard { get; set; }

        [DataMember(Order = 1098)]
        public string ImportReplacementOrWearingPart { get; set; }

        [DataMember(Order = 1009)]
        public string ImportLanvoliaId { get; set; }

        [DataMember(Order = 1010)]
        public string ImportPosition { get; set; }

        [DataMember(Order = 1011)]
        public string ImportPartNumberOfSupplier { get; set; }

        [DataMember(Order = 1012)]
        public string ImportUnitOfQuantity { get; set; }

        [DataMember(Order = 1013)]
        public string ImportUnitOfQuantityValue { get; set; }

        [DataMember(Order = 1014)]
        public string ImportDeviceClassification { get; set; }

        [DataMember(Order = 1015)]
        public string ImportIdentNumber { get; set; }

        [DataMember(Order = 1016)]
        public string ImportDeviceCount { get; set; }

        /// <summary>
        /// The four tag parts and DeviceTagFull are stored separately. Nothing here rebuilds the
        /// full tag from the parts, so the two can disagree.
        /// </summary>
        [DataMember(Order = 1017)]
        public string DeviceTagPlant { get; set; }

        [DataMember(Order = 1018)]
        public string DeviceTagLocation { get; set; }

        [DataMember(Order = 1019)]
        public string DeviceTagMainPart { get; set; }

        [DataMember(Order = 1020)]
        public string DeviceTagSubPart { get; set; }

        [DataMember(Order = 1021)]
        public string DeviceTagFull { get; set; }

        /// <summary>
        /// Consolidated values sit beside the Import* values instead of replacing them, so both
        /// versions of the article number and manufacturer are sent together.
        /// </summary>
        [DataMember(Order = 1022)]
        public string ConsolidatedArticleNumber { get; set; }

        [DataMember(Order = 1023)]
        public Nullable<int> ConsolidatedManufacturerId { get; set; }

        [DataMember(Order = 1024)]
        public string ConsolidatedManufacturerName { get; set; }

        /// <summary>
        /// These status enums are nullable, so a row can be sent before any import status, check
        /// status or approval kind has been assigned.
        /// </summary>
        [DataMember(Order = 1025)]
        public Nullable<DeviceStatusAtOrderDateEnum> DeviceStatusAtOrderDate { get; set; }

        [DataMember(Order = 1026)]
        public Nullable<PartsListItemImportStatusEnum> PartsListItemImportStatus { get; set; }

        [DataMember(Order = 1027)]
        public Nullable<PartsListItemCheckStatusEnum> PartsListItemCheckStatus { get; set; }

        [DataMember(Order = 1028)]
        public Nullable<KindOfApprovalEnum> KindOfApproval { get; set; }

        [DataMember(Order = 1029)]
        public Nullable<System.Int32> UniversalApprovalId { get; set; }

        [DataMember(Order = 1030)]
        public bool IsNeutral { get; set; }

        [DataMember(Order = 1031)]
        public CadDeviceNeutralisationEnum Neutralisation { get; set; }

        /// <summary>
        /// TotalDeviceCount, MultiplierForPartsLists and DeviceCount are independent nullable
        /// values. No product is computed here, so any relation between them is left to the code
        /// that fills them.
        /// </summary>
        [DataMember(Order = 1032)]
        public Nullable<int> TotalDeviceCount { get; set; }

        [DataMember(Order = 1033)]
        public Nullable<int> MultiplierForPartsLists { get; set; }

        [DataMember(Order = 1034)]
        public Nullable<int> DeviceCount { get; set; }

        /// <summary>
        /// DeviceId is nullable while PartsListId is not, so every row carries a parts list id but
        /// may have no device.
        /// </summary>
        [DataMember(Order = 1035)]
        public Nullable<int> DeviceId { get; set; }

        [DataMember(Order = 1036)]
        public int PartsListId { get; set; }

        [DataMember(Order = 1037)]
        public string ImportAssemblyOrModule { get; set; }

        public override string ToString()
        {
            // Joins DeviceTagFull, ImportPartNumberOfSupplier and ImportLanvoliaId with ", ", and
            // interpolation turns null into an empty string. For example, "A1", null and "42" give
            // "A1, , 42".
            return $"{DeviceTagFull}, {ImportPartNumberOfSupplier}, {ImportLanvoliaId}";
        }
    }
}
