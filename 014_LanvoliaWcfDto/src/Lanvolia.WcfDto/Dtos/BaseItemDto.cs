namespace Lanvolia.WcfDto.Dtos
{
    using System;
    using System.Runtime.Serialization;

    using ProtoBuf;

    /// <summary>
    /// The base item DTO.
    /// </summary>
    [Serializable]
    [ProtoInclude(2, typeof(PermissionSource))]
    [ProtoInclude(3, typeof(NodeDto))]
    [ProtoInclude(4, typeof(DeviceDto))]
    [ProtoInclude(5, typeof(DevicePropertyDto))]
    [ProtoInclude(7, typeof(NodeDeviceLinkDto))]
    [ProtoInclude(8, typeof(DeviceCaeRuplanDto))]
    [ProtoInclude(9, typeof(DeviceDocumentLinkDto))]
    [ProtoInclude(10, typeof(DocumentDto))]
    [ProtoInclude(11, typeof(ContactDataDto))]
    [ProtoInclude(12, typeof(DeviceClassDto))]
    [ProtoInclude(13, typeof(DeviceSubstitutionDto))]
    [ProtoInclude(14, typeof(TaskDto))]
    [ProtoInclude(15, typeof(DeviceTypeDto))]
    [ProtoInclude(16, typeof(LanguageDto))]
    [ProtoInclude(17, typeof(LogbookEntityTypeDefaultPermissionDto))]
    [ProtoInclude(18, typeof(LogbookEntryDto))]
    [ProtoInclude(19, typeof(LogbookEntryPermissionDto))]
    [ProtoInclude(20, typeof(ManufacturerNameMappingDto))]
    [ProtoInclude(21, typeof(NodeNodeLinkDto))]
    [ProtoInclude(22, typeof(PartsListDto))]
    [ProtoInclude(23, typeof(PartsListItemDto))]
    [ProtoInclude(24, typeof(TokenAccessLogDto))]
    [ProtoInclude(25, typeof(TokenDto))]
    [ProtoInclude(26, typeof(UserAttributeDto))]
    [ProtoInclude(27, typeof(NodeDocumentLinkDto))]
    [ProtoInclude(28, typeof(DevicePropertyDefinitionDto))]
    [ProtoInclude(29, typeof(DeviceComparableGroupDto))]
    [ProtoInclude(30, typeof(DeviceComparableDto))]
    [ProtoInclude(31, typeof(DeviceListDto))]
    [ProtoInclude(32, typeof(TaskCommentDto))]
    [ProtoInclude(33, typeof(CompanyDataDto))]
    [ProtoInclude(34, typeof(CompanyDto))]
    [ProtoInclude(35, typeof(UniversalApprovalDto))]
    [ProtoInclude(36, typeof(DeviceGroupItemDto))]
    [ProtoInclude(37, typeof(DownloadDto))]
    [ProtoInclude(38, typeof(CatalogArticleDto))]
    [ProtoInclude(39, typeof(CatalogArticlePropertyDefinitionDto))]
    [ProtoInclude(40, typeof(CatalogArticlePropertyDto))]
    [ProtoInclude(41, typeof(CatalogArticleDocumentLinkDto))]
    [ProtoInclude(42, typeof(ManufacturerPropertyDefinitionDto))]
    [ProtoInclude(43, typeof(ManufacturerPropertyDto))]
    [ProtoInclude(1, typeof(ManufacturerPermissionTarget))]
    [DataContract]
    public class BaseItemDto
    {
        /// <summary>
        /// Gets or sets as id.
        /// </summary>
        [DataMember(Order = 10001)]
        public int? Id { get; set; }
    }
}
