/*
 * Registers the AutoMapper maps between device-related WCF DTOs and business entities: device
 * classes, types, documents, history entries, import data, device lists, groups and relations.
 * Each Register method adds its maps to the shared configuration expression it is given. Most
 * pairs go through the CreateMapAndReverseMap helper. Pairs that need extra work use direct
 * CreateMap calls with ForMember, ConstructUsing or AfterMap steps. Several AfterMap and
 * ConstructUsing steps call the static Mapper while an object is being mapped, so these maps only
 * work once the same configuration has been installed in the static Mapper.
 */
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
        private static void RegisterDeviceClassMapping(IMapperConfigurationExpression cfg)
        {
            CreateMapAndReverseMap<DeviceClass, DeviceClassDto>(cfg);
        }

        private static void RegisterDeviceDocumentLinkMapping(IMapperConfigurationExpression cfg)
        {
            CreateMapAndReverseMap<DeviceDocumentLink, DeviceDocumentLinkDto>(cfg);
        }

        private static void RegisterCatalogArticleDocumentLinkMapping(IMapperConfigurationExpression cfg)
        {
            CreateMapAndReverseMap<CatalogArticleDocumentLink, CatalogArticleDocumentLinkDto>(cfg);
        }

        private static void RegisterDeviceDocumentMapping(IMapperConfigurationExpression cfg)
        {
            CreateMapAndReverseMap<DeviceDocument, DeviceDocumentDto>(cfg);
            // The importer result and settings DTOs are registered next to the document map
            // because they belong to the device document import.
            CreateMapAndReverseMap<DeviceDocumentsImporterResult, DeviceDocumentsImporterResultDto>(cfg);
            CreateMapAndReverseMap<DeviceDocumentsImporterSettings, DeviceDocumentsImporterSettingsDto>(cfg);
        }

        private static void RegisterDeviceAndUniversalApprovalHistoryMapping(IMapperConfigurationExpression cfg)
        {
            cfg.CreateMap<UniversalApprovalDto, DeviceOrUniversalApprovalHistoryEntry>();
            cfg.CreateMap<DeviceOrUniversalApprovalHistoryEntry, ComposedDevice>();

            cfg.CreateMap<DeviceDto, DeviceOrUniversalApprovalHistoryEntry>();
            // The history DTO names the document by DocumentId, so that value goes into the
            // entity's Id; DocumentName is copied explicitly.
            cfg.CreateMap<DocumentLinkHistoryEntryDto, DeviceDocument>()
                .ForMember(dest => dest.Id, m => m.MapFrom(source => source.DocumentId))
                .ForMember(dest => dest.DocumentName, m => m.MapFrom(source => source.DocumentName));
            
            // AfterMap steps run after member mapping, in the order they are registered. The third
            // step writes into the ComposedDevice that the second step creates, so the two must
            // stay in this order.
            cfg.CreateMap<DeviceHistoryEntryDto, DeviceOrUniversalApprovalHistoryEntry>()
                .AfterMap((dto, historyEntry) => historyEntry.IsUniversalApproval = false)
                .AfterMap((dto, historyEntry) => historyEntry.ComposedDevice = Mapper.Map<DeviceDto, ComposedDevice>(dto.Device))
                .AfterMap((dto, historyEntry) => historyEntry.ComposedDevice.DeviceCaeRuplan = Mapper.Map<DeviceCaeRuplanDto, DeviceCaeRuplan>(dto.DeviceCaeRuplan));

            cfg.CreateMap<UniversalApprovalHistoryEntryDto, DeviceOrUniversalApprovalHistoryEntry>()
                .AfterMap((dto, historyEntry) => historyEntry.IsUniversalApproval = true)
                .AfterMap((dto, historyEntry) => historyEntry.UniversalApproval = Mapper.Map<UniversalApprovalDto, UniversalApproval>(dto.UniversalApproval))
                .AfterMap((dto, historyEntry) => historyEntry.UniversalApproval.KindOfDevice = KindOfDevice.UniversalApproval);
        }

        private static void RegisterDeviceImportMapping(IMapperConfigurationExpression cfg)
        {
            cfg.CreateMap<DeviceImportEntryAnalyzationInformationDto, DeviceImportEntryAnalyzationInformation>();
            // Each of the four text fields is replaced after member mapping by a new
            // MultilanguageString built from the DTO value. The opposite direction on the next
            // line has no such step.
            cfg.CreateMap<DeviceImportEntryDto, DeviceImportEntry>()
                .AfterMap((s, t) => t.Denomination = new MultilanguageString(s.Denomination))
                .AfterMap((s, t) => t.Description = new MultilanguageString(s.Description))
                .AfterMap((s, t) => t.DeviceType = new MultilanguageString(s.DeviceType))
                .AfterMap((s, t) => t.Remark = new MultilanguageString(s.Remark));
            cfg.CreateMap<DeviceImportEntry, DeviceImportEntryDto>();

            CreateMapAndReverseMap<DevicePropertyImportEntryDto, DevicePropertyImportEntry>(cfg);
            CreateMapAndReverseMap<DeviceImportSettingsDto, DeviceImportSettings>(cfg);
            CreateMapAndReverseMap<DeviceImportResultDto, DeviceImportResult>(cfg);

            CreateMapAndReverseMap<FieldToUpdate, FieldToUpdateDto>(cfg);
            CreateMapAndReverseMap<MultilanguageFieldToUpdate, MultilanguageFieldToUpdateDto>(cfg);

            // Include makes a MultilanguageFieldToUpdateDto passed where a FieldToUpdateDto is
            // expected map to a MultilanguageFieldToUpdate, not to the base type.
            cfg.CreateMap<FieldToUpdateDto, FieldToUpdate>()
                .Include<MultilanguageFieldToUpdateDto, MultilanguageFieldToUpdate>();

            CreateMapAndReverseMap<DevicePropertyDefinitionDto, DevicePropertyDefinition>(cfg);
            // The same definition DTO maps to two entity types: the plain definition and the setup
            // variant.
            CreateMapAndReverseMap<DevicePropertyDefinitionDto, DevicePropertyDefinitionSetup>(cfg);
        }

        private static void RegisterDeviceListMapping(IMapperConfigurationExpression cfg)
        {
            CreateMapAndReverseMap<DeviceList, DeviceListDto>(cfg);

            // This pairs the entity enum with the WCF enum so device list types can cross the
            // service boundary.
            CreateMapAndReverseMap<DeviceListType, DeviceListTypeEnum>(cfg);
        }

        private static void RegisterDeviceMapping(IMapperConfigurationExpression cfg)
        {
            // Enums
            CreateMapAndReverseMap<DeviceColumnEnum, DeviceColumn>(cfg);
            CreateMapAndReverseMap<AdditionalDeviceInformationSelectorEnum, AdditionalDeviceInformationSelector>(cfg);

            // Entities
            cfg.CreateMap<DevicePropertyDefinitionDto, DevicePropertyDefinition>();

            // This map runs only from Device to ComposedDevice. The pairs below are registered in
            // both directions through the helper.
            cfg.CreateMap<Device, ComposedDevice>();
            CreateMapAndReverseMap<ComposedDevice, ComposedDeviceWithNodeNameAndType>(cfg);
            CreateMapAndReverseMap<UniversalApproval, ComposedDeviceWithNodeNameAndType>(cfg);
            CreateMapAndReverseMap<ComposedDevice, DeviceWithNeglectedDocumentInformation>(cfg);
            CreateMapAndReverseMap<ComposedDeviceResponse, DeviceResponseDto>(cfg);

            cfg.CreateMap<Device, DeviceDto>();
            // After member mapping, the permissions list is passed through EmptyListIfNull.
            // Description, Remark and DeviceTypeName are then assigned directly from the source,
            // so the entity ends up with the DTO's values whatever member mapping produced.
            cfg.CreateMap<DeviceDto, Device>()
                .AfterMap((s, d) => d.ManufacturerPermissionsForCurrentUser = d.ManufacturerPermissionsForCurrentUser.EmptyListIfNull())
                .AfterMap((s, d) => d.Description = s.Description)
                .AfterMap((s, d) => d.Remark = s.Remark)
                .AfterMap((s, d) => d.DeviceTypeName = s.DeviceTypeName);

            // This map only ever sets IsDeviceGroup to true. Any other KindOfDevice leaves the
            // flag as member mapping left it.
            cfg.CreateMap<ComposedDevice, DeviceDto>()
                .AfterMap((s, d) =>
                    {
                        if (s.KindOfDevice == KindOfDevice.DeviceGroup)
                        {
                            d.IsDeviceGroup = true;
                        }
                    });
            // This is the inverse of the map above: a true flag forces DeviceGroup, and a false
            // flag leaves KindOfDevice as mapped.
            cfg.CreateMap<DeviceDto, ComposedDevice>()
                .AfterMap((s, d) =>
                    {
                        if (s.IsDeviceGroup)
                        {
                            d.KindOfDevice = KindOfDevice.DeviceGroup;
                        }
                    });

            CreateMapAndReverseMap<DeviceCaeRuplan, DeviceCaeRuplanDto>(cfg);

            CreateMapAndReverseMap<DeviceProperty, DevicePropertyDto>(cfg);

            CreateMapAndReverseMap<RequestDeviceTaskSummaryDto, RequestDeviceTaskSummary>(cfg);
            cfg.CreateMap<ApprovedDeviceLinkTypeInformationDto, ApprovedDeviceLinkTypeInformation>();

            cfg.CreateMap<DeviceDto, DeviceWithApprovementCountInformation>();
            // The destination is first built from the nested Device through the static Mapper, and
            // the ComposedDeviceDto's own members are then mapped on top of it.
            cfg.CreateMap<ComposedDeviceDto, DeviceWithApprovementCountInformation>()
                .ConstructUsing(a => Mapper.Map<DeviceDto, DeviceWithApprovementCountInformation>(a.Device));

            // OriginalPartsListItemId is ignored, so the DTO never supplies it, and DeviceId takes
            // the DTO's Id. Unlike the ComposedDevice map, KindOfDevice is always set:
            // IsDeviceGroup true gives DeviceGroup, and false gives Device.
            cfg.CreateMap<DeviceDto, PartsListItem>()
                .ForMember(dest => dest.OriginalPartsListItemId, m => m.Ignore())
                .ForMember(dest => dest.DeviceId, m => m.MapFrom(source => source.Id))
                .AfterMap((s, d) => d.ManufacturerPermissionsForCurrentUser = d.ManufacturerPermissionsForCurrentUser.EmptyListIfNull())
                .AfterMap((s, d) => d.Description = s.Description)
                .AfterMap((s, d) => d.Remark = s.Remark)
                .AfterMap((s, d) => d.DeviceTypeName = s.DeviceTypeName)
                .AfterMap((s, d) => d.KindOfDevice = s.IsDeviceGroup ? KindOfDevice.DeviceGroup : KindOfDevice.Device);

            // This repeats the PartsListItem steps for the subtype that also carries parts list
            // and node data.
            cfg.CreateMap<DeviceDto, PartsListItemWithPartsListAndNode>()
                .ForMember(dest => dest.OriginalPartsListItemId, m => m.Ignore())
                .ForMember(dest => dest.DeviceId, m => m.MapFrom(source => source.Id))
                .AfterMap((s, d) => d.ManufacturerPermissionsForCurrentUser = d.ManufacturerPermissionsForCurrentUser.EmptyListIfNull())
                .AfterMap((s, d) => d.Description = s.Description)
                .AfterMap((s, d) => d.Remark = s.Remark)
                .AfterMap((s, d) => d.DeviceTypeName = s.DeviceTypeName)
                .AfterMap((s, d) => d.KindOfDevice = s.IsDeviceGroup ? KindOfDevice.DeviceGroup : KindOfDevice.Device);

            // Construction chains through two maps: this DTO's ComposedDevice becomes
            // ComposedDeviceDto, which in turn maps from its nested Device. The link information
            // entries are then mapped as a list and assigned.
            cfg.CreateMap<ApprovedDeviceWithNodeDeviceLinksInformationDto, DeviceWithApprovementCountInformation>()
                .ConstructUsing(a => Mapper.Map<ComposedDeviceDto, DeviceWithApprovementCountInformation>(a.ComposedDevice))
                .AfterMap((s, d) => d.ManufacturerPermissionsForCurrentUser = d.ManufacturerPermissionsForCurrentUser.EmptyListIfNull())
                .AfterMap((s, d) => d.ApprovedNodeDeviceLinkInformationEntries = Mapper.Map<IList<ApprovedDeviceLinkTypeInformationDto>, List<ApprovedDeviceLinkTypeInformation>>(s.ApprovedNodeDeviceLinkInformationEntries));

            cfg.CreateMap<DeviceGroupItem, DeviceGroupItemDto>();
            // The Detached fields copy article and type data from the nested device only when that
            // device has an Id. For example, an Id of null skips the block and leaves those fields
            // as member mapping set them.
            cfg.CreateMap<DeviceGroupItemDto, DeviceGroupItem>()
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
            // A same-type map lets one DeviceGroupItem be mapped onto another instance.
            cfg.CreateMap<DeviceGroupItem, DeviceGroupItem>();
        }

        private static void RegisterDeviceRelationsMapping(IMapperConfigurationExpression cfg)
        {
            // Relation responses map only from DTO to entity. Requests are registered in both
            // directions.
            cfg.CreateMap<DeviceRelationResponseDto, DeviceRelations>();

            CreateMapAndReverseMap<DeviceRelationRequestDto, DeviceRelationRequest>(cfg);
        }

        private static void RegisterNodeRelationsMapping(IMapperConfigurationExpression cfg)
        {
            // Node relations follow the same pattern as device relations: responses one way,
            // requests through the helper.
            cfg.CreateMap<NodeRelationResponseDto, NodeRelations>();

            CreateMapAndReverseMap<NodeRelationRequestDto, NodeRelationRequest>(cfg);
        }

        private static void RegisterDeviceTypeMapping(IMapperConfigurationExpression cfg)
        {
            CreateMapAndReverseMap<DeviceType, DeviceTypeDto>(cfg);
            // The link type information pair is also registered in the opposite direction in
            // RegisterDeviceMapping through a direct CreateMap.
            CreateMapAndReverseMap<ApprovedDeviceLinkTypeInformation, ApprovedDeviceLinkTypeInformationDto>(cfg);
        }
    }
}
