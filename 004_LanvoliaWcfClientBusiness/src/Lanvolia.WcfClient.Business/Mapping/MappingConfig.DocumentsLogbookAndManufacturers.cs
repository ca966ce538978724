/*
 * Registers AutoMapper maps between client entities and WCF DTOs for documents, file downloads,
 * languages, logbook entries, login and manufacturers, each Register method adding its maps to the
 * shared configuration expression passed in. Several logbook maps call the static
 * AutoMapper.Mapper while a map runs, so they only work once that static mapper has been set up
 * with the LogbookEntryDto, DeviceDto and NodeDto maps. The two response maps turn a response DTO
 * into one flat list, putting device entries before node entries and passing each nested list
 * through EmptyListIfNull first. Document sizes are rescaled only when mapping from a DTO, and
 * some lists are passed through EmptyListIfNull after mapping.
 */
using Evlevel.Common.Extensions;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Entities.FileInformations;
using Lanvolia.WcfClient.Common.Entities.Logbooks;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Userrights;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Language;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using CompanyData = Lanvolia.WcfClient.Common.Entities.Manufacturers.CompanyData;
using NodeDocument = Lanvolia.WcfClient.Common.Entities.Documents.NodeDocument;
using ManufacturerGroup = Lanvolia.WcfClient.Common.Entities.Userrights.ManufacturerGroup;
using ManufacturerRanking = Lanvolia.WcfClient.Common.Enums.ManufacturerRanking;
using System.Linq;

namespace Lanvolia.WcfClient.Business.Mapping
{
    public static partial class MappingConfig
    {
        private static void RegisterDocumentMapping(AutoMapper.IMapperConfigurationExpression cfg)
        {
            CreateMapAndReverseMap<DeviceDocumentLink, DeviceDocumentLinkDto>(cfg);

            // In the entity-to-DTO direction DocumentSize is ignored, so the DTO's DocumentSize
            // keeps whatever value the DTO was constructed with.
            cfg.CreateMap<NodeDocument, NodeDocumentDto>()
                .ForMember(x => x.DocumentSize, c => c.Ignore()); 
            cfg.CreateMap<UniversalApprovalDocument, UniversalApprovalDocumentDto>()
                .ForMember(x => x.DocumentSize, c => c.Ignore());
            cfg.CreateMap<DeviceDocument, DeviceDocumentDto>()
                .ForMember(x => x.DocumentSize, c => c.Ignore()); 
            cfg.CreateMap<ManufacturerDocument, ManufacturerDocumentDto>()
                .ForMember(x => x.DocumentSize, c => c.Ignore()); 
            cfg.CreateMap<PartsListManualDocument, PartsListManualDocumentDto>()
                .ForMember(x => x.DocumentSize, c => c.Ignore());
            cfg.CreateMap<EplanDataPortalDocument, EplanDataPortalDocumentDto>()
                .ForMember(x => x.DocumentSize, c => c.Ignore());

            // From DTO to entity DocumentSize is divided by 1024.0. The double literal forces
            // floating-point division, so a DTO size of 1536 becomes 1.5 rather than 1.
            cfg.CreateMap<NodeDocumentDto, NodeDocument>()
                .ForMember(x => x.DocumentSize, c => c.MapFrom(dto => dto.DocumentSize / 1024.0));
            cfg.CreateMap<UniversalApprovalDocumentDto, UniversalApprovalDocument>()
                .ForMember(x => x.DocumentSize, c => c.MapFrom(dto => dto.DocumentSize / 1024.0));
            cfg.CreateMap<DeviceDocumentDto, DeviceDocument>()
                .ForMember(x => x.DocumentSize, c => c.MapFrom(dto => dto.DocumentSize / 1024.0));
            cfg.CreateMap<ManufacturerDocumentDto, ManufacturerDocument>()
                .ForMember(x => x.DocumentSize, c => c.MapFrom(dto => dto.DocumentSize / 1024.0));
            cfg.CreateMap<PartsListManualDocumentDto, PartsListManualDocument>()
                .ForMember(x => x.DocumentSize, c => c.MapFrom(dto => dto.DocumentSize / 1024.0)); 
            cfg.CreateMap<EplanDataPortalDocumentDto, EplanDataPortalDocument>()
                .ForMember(x => x.DocumentSize, c => c.MapFrom(dto => dto.DocumentSize / 1024.0));

            // The download maps each run one way only: the started and downloaded package DTOs map
            // to entities, while the chunk request and verification entities map to DTOs.
            cfg.CreateMap<StartedFileDownloadDto, StartedFileDownload>();
            cfg.CreateMap<DownloadFileChunkPackage, DownloadFileChunkPackageDto>();
            cfg.CreateMap<DownloadedFileChunkPackageDto, DownloadedFileChunkPackage>();
            cfg.CreateMap<VerifyFileDownload, VerifyFileDownloadDto>();
        }

        private static void RegisterLanguageMapping(AutoMapper.IMapperConfigurationExpression cfg)
        {
            CreateMapAndReverseMap<Language, LanguageDto>(cfg);
        }

        private static void RegisterLogbookMapping(AutoMapper.IMapperConfigurationExpression cfg)
        {
            // LogbookEntry maps both ways with both LogbookEntryWithNodeOrDevice and
            // LogbookEntryDto, so a LogbookEntry source can be mapped to either type.
            CreateMapAndReverseMap<LogbookEntry, LogbookEntryWithNodeOrDevice>(cfg);
            CreateMapAndReverseMap<LogbookEntry, LogbookEntryDto>(cfg);
            CreateMapAndReverseMap<LogbookEntryPermission, LogbookEntryPermissionDto>(cfg);
            CreateMapAndReverseMap<LogbookEntityTypeDefaultPermission, LogbookEntityTypeDefaultPermissionDto>(cfg);
            cfg.CreateMap<LogbookEntryWithNodeOrDevice, DeviceWithLogbookEntryDto>();
            cfg.CreateMap<LogbookEntryWithNodeOrDevice, NodeWithLogbookEntryDto>();

            // This plain map builds the base object in the ConstructUsing calls below. It is
            // resolved through the static mapper, so it must be registered there.
            cfg.CreateMap<LogbookEntryDto, LogbookEntryWithNodeOrDevice>();

            // map DeviceWithLogbookEntryDto to LogbookEntryWithNodeOrDevice
            cfg.CreateMap<DeviceWithLogbookEntryDto, LogbookEntryWithNodeOrDevice>()
                .ConstructUsing(s => AutoMapper.Mapper.Map<LogbookEntryDto, LogbookEntryWithNodeOrDevice>(s.LogbookEntry))
                .AfterMap((s, d) =>
                {
                    // AfterMap runs after member mapping, so the Device and KindOfLogbookEntry set
                    // here overwrite whatever member mapping wrote. Device is converted through
                    // the static mapper's DeviceDto to Device map.
                    d.Device = AutoMapper.Mapper.Map<DeviceDto, Device>(s.Device);
                    // Marks the entry as a device entry so consumers can tell it apart from node
                    // entries in the combined list.
                    d.KindOfLogbookEntry = KindOfLogbookEntry.DeviceEntry;
                });

            // map NodeWithLogbookEntryDto to LogbookEntryWithNodeOrDevice
            cfg.CreateMap<NodeWithLogbookEntryDto, LogbookEntryWithNodeOrDevice>()
                .ConstructUsing(s => AutoMapper.Mapper.Map<LogbookEntryDto, LogbookEntryWithNodeOrDevice>(s.LogbookEntry))
                .AfterMap((s, d) =>
                {
                    // As with devices, Node is converted through the static mapper, and
                    // KindOfLogbookEntry is forced to NodeEntry after member mapping.
                    d.Node = AutoMapper.Mapper.Map<NodeDto, Node>(s.Node);
                    d.KindOfLogbookEntry = KindOfLogbookEntry.NodeEntry;
                });

            // map LogbookEntryResponseDto
            cfg.CreateMap<LogbookEntryResponseDto, List<LogbookEntryWithNodeOrDevice>>()
                .ConstructUsing(s => s.LogbookEntries.EmptyListIfNull().Select(AutoMapper.Mapper.Map<LogbookEntryDto, LogbookEntryWithNodeOrDevice>).ToList());

            // map LogbookEntriesResponseDto
            cfg.CreateMap<LogbookEntriesResponseDto, List<LogbookEntryWithNodeOrDevice>>()
                .ConstructUsing(s =>
                    s.DeviceWithLogbookEntries.EmptyListIfNull().Select(AutoMapper.Mapper.Map<DeviceWithLogbookEntryDto, LogbookEntryWithNodeOrDevice>)
                        .Concat(s.NodeWithLogbookEntries.EmptyListIfNull().Select(AutoMapper.Mapper.Map<NodeWithLogbookEntryDto, LogbookEntryWithNodeOrDevice>)).ToList());
        }

        /// <summary>
        /// After mapping a LoginResponseDto, GlobalPermissionFunctions on the CurrentUser is
        /// reassigned through EmptyListIfNull, so a null list there is passed through that call.
        /// </summary>
        private static void RegisterLoginMapping(AutoMapper.IMapperConfigurationExpression cfg)
        {
            // map LoginResponseDto
            cfg.CreateMap<LoginResponseDto, CurrentUser>()
                .AfterMap((s, d) => { d.GlobalPermissionFunctions = d.GlobalPermissionFunctions.EmptyListIfNull(); });
        }

        private static void RegisterManufacturerMapping(AutoMapper.IMapperConfigurationExpression cfg)
        {
            CreateMapAndReverseMap<CompanyData, CompanyDataDto>(cfg);
            // The client ManufacturerRanking enum and ManufacturerRankingEnum map both ways.
            CreateMapAndReverseMap<ManufacturerRanking, ManufacturerRankingEnum>(cfg);
            cfg.CreateMap<Manufacturer, ManufacturerDto>();
            // Only the DTO-to-entity direction passes ManufacturerPermissionsForCurrentUser
            // through EmptyListIfNull. The entity-to-DTO map above copies the value as it is.
            cfg.CreateMap<ManufacturerDto, Manufacturer>()
                .AfterMap((s, d) => { d.ManufacturerPermissionsForCurrentUser = d.ManufacturerPermissionsForCurrentUser.EmptyListIfNull(); });
            CreateMapAndReverseMap<ManufacturerGroup, ManufacturerGroupDto>(cfg);
            CreateMapAndReverseMap<ManufacturerNameMapping, ManufacturerNameMappingDto>(cfg);
			CreateMapAndReverseMap<ManufacturerPropertyDefinition, ManufacturerPropertyDefinitionDto>(cfg);
			CreateMapAndReverseMap<ManufacturerProperty, ManufacturerPropertyDto>(cfg);
        }
    }
}
