namespace Lanvolia.WcfClient.Business.Mapping
{
    using System.Collections.Generic;

    using Lanvolia.Common;
    using Common.Entities;
    using Common.Entities.Devices;
    using Common.Entities.Devices.DevicesImport;
    using Common.Entities.Devices.DeviceProperties;
    using Common.Entities.Documents;
    using Common.Entities.Nodes;
    using Common.Entities.NodeLinks;
    using Common.Entities.PartsLists;
    using Common.Entities.Responses;
    using Common.Entities.Tasks;
    using Common.Entities.UniversalApprovals;

    using Common.Entities.Language;
    using Evlevel.Common.Extensions;

    using Common.Enums;
    using WcfDto.Enums;

    using AutoMapper;

    using WcfDto.Dtos;
    using WcfDto.Dtos.Request;
    using WcfDto.Dtos.Response;

    public static partial class MappingConfig
    {
        private static void RegisterDeviceClassMapping()
        {
            CreateMapAndReverseMap<DeviceClass, DeviceClassDto>();
        }

        private static void RegisterDeviceDocumentLinkMapping()
        {
            CreateMapAndReverseMap<DeviceDocumentLink, DeviceDocumentLinkDto>();
        }

        private static void RegisterCatalogArticleDocumentLinkMapping()
        {
            CreateMapAndReverseMap<CatalogArticleDocumentLink, CatalogArticleDocumentLinkDto>();
        }

        private static void RegisterDeviceDocumentMapping()
        {
            CreateMapAndReverseMap<DeviceDocument, DeviceDocumentDto>();
            CreateMapAndReverseMap<DeviceDocumentsImporterResult, DeviceDocumentsImporterResultDto>();
            CreateMapAndReverseMap<DeviceDocumentsImporterSettings, DeviceDocumentsImporterSettingsDto>();
        }

        private static void RegisterDeviceAndUniversalApprovalHistoryMapping()
        {
            Mapper.CreateMap<UniversalApprovalDto, DeviceOrUniversalApprovalHistoryEntry>();
            Mapper.CreateMap<DeviceOrUniversalApprovalHistoryEntry, ComposedDevice>();

            Mapper.CreateMap<DeviceDto, DeviceOrUniversalApprovalHistoryEntry>();
            Mapper.CreateMap<DocumentLinkHistoryEntryDto, DeviceDocument>()
                .ForMember(dest => dest.Id, m => m.MapFrom(source => source.DocumentId))
                .ForMember(dest => dest.DocumentName, m => m.MapFrom(source => source.DocumentName));
            
            Mapper.CreateMap<DeviceHistoryEntryDto, DeviceOrUniversalApprovalHistoryEntry>()
                .AfterMap((dto, historyEntry) => historyEntry.IsUniversalApproval = false)
                .AfterMap((dto, historyEntry) => historyEntry.ComposedDevice = Mapper.Map<DeviceDto, ComposedDevice>(dto.Device))
                .AfterMap((dto, historyEntry) => historyEntry.ComposedDevice.DeviceCaeRuplan = Mapper.Map<DeviceCaeRuplanDto, DeviceCaeRuplan>(dto.DeviceCaeRuplan));

            Mapper.CreateMap<UniversalApprovalHistoryEntryDto, DeviceOrUniversalApprovalHistoryEntry>()
                .AfterMap((dto, historyEntry) => historyEntry.IsUniversalApproval = true)
                .AfterMap((dto, historyEntry) => historyEntry.UniversalApproval = Mapper.Map<UniversalApprovalDto, UniversalApproval>(dto.UniversalApproval))
                .AfterMap((dto, historyEntry) => historyEntry.UniversalApproval.KindOfDevice = KindOfDevice.Universal);
        }

        private static void RegisterDeviceImportMapping()
        {
            Mapper.CreateMap<DeviceImportEntryAnalyzationInformationDto, DeviceImportEntryAnalyzationInformation>();
            Mapper.CreateMap<DeviceImportEntryDto, DeviceImportEntry>()
                .AfterMap((s, t) => t.Denomination = new MultilanguageString(s.Denomination))
                .AfterMap((s, t) => t.Description = new MultilanguageString(s.Description))
                .AfterMap((s, t) => t.DeviceType = new MultilanguageString(s.DeviceType))
                .AfterMap((s, t) => t.Remark = new MultilanguageString(s.Remark));
            Mapper.CreateMap<DeviceImportEntry, DeviceImportEntryDto>();

            CreateMapAndReverseMap<DevicePropertyImportEntryDto, DevicePropertyImportEntry>();
            CreateMapAndReverseMap<DeviceImportSettingsDto, DeviceImportSettings>();
            CreateMapAndReverseMap<DeviceImportResultDto, DeviceImportResult>();

            CreateMapAndReverseMap<FieldToUpdate, FieldToUpdateDto>();
            CreateMapAndReverseMap<MultilanguageFieldToUpdate, MultilanguageFieldToUpdateDto>();

            Mapper.CreateMap<FieldToUpdateDto, FieldToUpdate>()
                .Include<MultilanguageFieldToUpdateDto, MultilanguageFieldToUpdate>();

            CreateMapAndReverseMap<DevicePropertyDefinitionDto, DevicePropertyDefinition>();
            CreateMapAndReverseMap<DevicePropertyDefinitionDto, DevicePropertyDefinitionSetup>();
        }

        private static void RegisterDeviceListMapping()
        {
            CreateMapAndReverseMap<DeviceList, DeviceListDto>();

            CreateMapAndReverseMap<DeviceListType, DeviceListTypeEnum>();
        }

        private static void RegisterDeviceMapping()
        {
            // Enums
            CreateMapAndReverseMap<DeviceColumnEnum, DeviceColumn>();
            CreateMapAndReverseMap<AdditionalDeviceInformationSelectorEnum, AdditionalDeviceInformationSelector>();

            // Entities
            Mapper.CreateMap<DevicePropertyDefinitionDto, DevicePropertyDefinition>();

            Mapper.CreateMap<Device, ComposedDevice>();
            CreateMapAndReverseMap<ComposedDevice, ComposedDeviceWithNodeNameAndType>();
            CreateMapAndReverseMap<UniversalApproval, ComposedDeviceWithNodeNameAndType>();
            CreateMapAndReverseMap<ComposedDevice, DeviceWithNeglectedDocumentInformation>();
            CreateMapAndReverseMap<ComposedDeviceResponse, DeviceResponseDto>();

            Mapper.CreateMap<Device, DeviceDto>();
            Mapper.CreateMap<DeviceDto, Device>()
                .AfterMap((s, d) => d.ManufacturerPermissionsForCurrentUser = d.ManufacturerPermissionsForCurrentUser.EmptyListIfNull())
                .AfterMap((s, d) => d.Description = s.Description)
                .AfterMap((s, d) => d.Remark = s.Remark)
                .AfterMap((s, d) => d.DeviceTypeName = s.DeviceTypeName);

            Mapper.CreateMap<ComposedDevice, DeviceDto>()
                .AfterMap((s, d) =>
                    {
                        if (s.KindOfDevice == KindOfDevice.DeviceGroup)
                        {
                            d.IsDeviceGroup = true;
                        }
                    });
            Mapper.CreateMap<DeviceDto, ComposedDevice>()
                .AfterMap((s, d) =>
                    {
                        if (s.IsDeviceGroup)
                        {
                            d.KindOfDevice = KindOfDevice.DeviceGroup;
                        }
                    });

            CreateMapAndReverseMap<DeviceCaeRuplan, DeviceCaeRuplanDto>();

            CreateMapAndReverseMap<DeviceProperty, DevicePropertyDto>();

            CreateMapAndReverseMap<RequestDeviceTaskSummaryDto, RequestDeviceTaskSummary>();
            Mapper.CreateMap<ApprovedDeviceLinkTypeInformationDto, ApprovedDeviceLinkTypeInformation>();

            Mapper.CreateMap<DeviceDto, DeviceWithApprovementCountInformation>();
            Mapper.CreateMap<ComposedDeviceDto, DeviceWithApprovementCountInformation>()
                .ConstructUsing(a => Mapper.Map<DeviceDto, DeviceWithApprovementCountInformation>(a.Device));

            Mapper.CreateMap<DeviceDto, PartsListItem>()
                .ForMember(dest => dest.OriginalPartsListItemId, m => m.Ignore())
                .ForMember(dest => dest.DeviceId, m => m.MapFrom(source => source.Id))
                .AfterMap((s, d) => d.ManufacturerPermissionsForCurrentUser = d.ManufacturerPermissionsForCurrentUser.EmptyListIfNull())
                .AfterMap((s, d) => d.Description = s.Description)
                .AfterMap((s, d) => d.Remark = s.Remark)
                .AfterMap((s, d) => d.DeviceTypeName = s.DeviceTypeName)
                .AfterMap((s, d) => d.KindOfDevice = s.IsDeviceGroup ? KindOfDevice.DeviceGroup : KindOfDevice.Device);

            Mapper.CreateMap<DeviceDto, PartsListItemWithPartsListAndNode>()
                .ForMember(dest => dest.OriginalPartsListItemId, m => m.Ignore())
                .ForMember(dest => dest.DeviceId, m => m.MapFrom(source => source.Id))
                .AfterMap((s, d) => d.ManufacturerPermissionsForCurrentUser = d.ManufacturerPermissionsForCurrentUser.EmptyListIfNull())
                .AfterMap((s, d) => d.Description = s.Description)
                .AfterMap((s, d) => d.Remark = s.Remark)
                .AfterMap((s, d) => d.DeviceTypeName = s.DeviceTypeName)
                .AfterMap((s, d) => d.KindOfDevice = s.IsDeviceGroup ? KindOfDevice.DeviceGroup : KindOfDevice.Device);

            Mapper.CreateMap<ApprovedDeviceWithNodeDeviceLinksInformationDto, DeviceWithApprovementCountInformation>()
                .ConstructUsing(a => Mapper.Map<ComposedDeviceDto, DeviceWithApprovementCountInformation>(a.ComposedDevice))
                .AfterMap((s, d) => d.ManufacturerPermissionsForCurrentUser = d.ManufacturerPermissionsForCurrentUser.EmptyListIfNull())
                .AfterMap((s, d) => d.ApprovedNodeDeviceLinkInformationEntries = Mapper.Map<IList<ApprovedDeviceLinkTypeInformationDto>, List<ApprovedDeviceLinkTypeInformation>>(s.ApprovedNodeDeviceLinkInformationEntries));

            Mapper.CreateMap<DeviceGroupItem, DeviceGroupItemDto>();
            Mapper.CreateMap<DeviceGroupItemDto, DeviceGroupItem>()
                .AfterMap((s, d) =>
                    {
                        if (s.Device.Device.Id != null)
                        {
                            d.DetachedArticleNumber = s.Device.Device.ArticleNumber;
                            d.DetachedArticleType = s.Device.Device.ArticleType;
                            d.DetachedDescription = s.Device.Device.Description;
                            d.DetachedDeviceClassName = s.Device.Device.DeviceClassName;
                            d.DetachedDeviceTypeId = s.Device.Device.DeviceTypeId;
                            d.DetachedDeviceTypeName = s.Device.Device.DeviceTypeName;
                            d.DetachedManufacturerName = s.Device.Device.ManufacturerName;
                        }
                    });
            Mapper.CreateMap<DeviceGroupItem, DeviceGroupItem>();
        }

        private static void RegisterDeviceRelationsMapping()
        {
            Mapper.CreateMap<DeviceRelationResponseDto, DeviceRelations>();

            CreateMapAndReverseMap<DeviceRelationRequestDto, DeviceRelationRequest>();
        }

        private static void RegisterNodeRelationsMapping()
        {
            Mapper.CreateMap<NodeRelationResponseDto, NodeRelations>();

            CreateMapAndReverseMap<NodeRelationRequestDto, NodeRelationRequest>();
        }

        private static void RegisterDeviceTypeMapping()
        {
            CreateMapAndReverseMap<DeviceType, DeviceTypeDto>();
            CreateMapAndReverseMap<ApprovedDeviceLinkTypeInformation, ApprovedDeviceLinkTypeInformationDto>();
        }
    }
}
