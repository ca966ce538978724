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
        private static void RegisterDocumentMapping()
        {
            CreateMapAndReverseMap<DeviceDocumentLink, DeviceDocumentLinkDto>();

            AutoMapper.Mapper.CreateMap<NodeDocument, NodeDocumentDto>()
                .ForMember(x => x.DocumentSize, c => c.Ignore()); 
            AutoMapper.Mapper.CreateMap<UniversalApprovalDocument, UniversalApprovalDocumentDto>()
                .ForMember(x => x.DocumentSize, c => c.Ignore());
            AutoMapper.Mapper.CreateMap<DeviceDocument, DeviceDocumentDto>()
                .ForMember(x => x.DocumentSize, c => c.Ignore()); 
            AutoMapper.Mapper.CreateMap<ManufacturerDocument, ManufacturerDocumentDto>()
                .ForMember(x => x.DocumentSize, c => c.Ignore()); 
            AutoMapper.Mapper.CreateMap<PartsListManualDocument, PartsListManualDocumentDto>()
                .ForMember(x => x.DocumentSize, c => c.Ignore());
            AutoMapper.Mapper.CreateMap<EplanDataPortalDocument, EplanDataPortalDocumentDto>()
                .ForMember(x => x.DocumentSize, c => c.Ignore());

            AutoMapper.Mapper.CreateMap<NodeDocumentDto, NodeDocument>()
                .ForMember(x => x.DocumentSize, c => c.ResolveUsing(dto => dto.DocumentSize / 1024.0));
            AutoMapper.Mapper.CreateMap<UniversalApprovalDocumentDto, UniversalApprovalDocument>()
                .ForMember(x => x.DocumentSize, c => c.ResolveUsing(dto => dto.DocumentSize / 1024.0));
            AutoMapper.Mapper.CreateMap<DeviceDocumentDto, DeviceDocument>()
                .ForMember(x => x.DocumentSize, c => c.ResolveUsing(dto => dto.DocumentSize / 1024.0));
            AutoMapper.Mapper.CreateMap<ManufacturerDocumentDto, ManufacturerDocument>()
                .ForMember(x => x.DocumentSize, c => c.ResolveUsing(dto => dto.DocumentSize / 1024.0));
            AutoMapper.Mapper.CreateMap<PartsListManualDocumentDto, PartsListManualDocument>()
                .ForMember(x => x.DocumentSize, c => c.ResolveUsing(dto => dto.DocumentSize / 1024.0)); 
            AutoMapper.Mapper.CreateMap<EplanDataPortalDocumentDto, EplanDataPortalDocument>()
                .ForMember(x => x.DocumentSize, c => c.ResolveUsing(dto => dto.DocumentSize / 1024.0));

            AutoMapper.Mapper.CreateMap<StartedFileDownloadDto, StartedFileDownload>();
            AutoMapper.Mapper.CreateMap<DownloadFileChunkPackage, DownloadFileChunkPackageDto>();
            AutoMapper.Mapper.CreateMap<DownloadedFileChunkPackageDto, DownloadedFileChunkPackage>();
            AutoMapper.Mapper.CreateMap<VerifyFileDownload, VerifyFileDownloadDto>();
        }

        private static void RegisterLanguageMapping()
        {
            CreateMapAndReverseMap<Language, LanguageDto>();
        }

        private static void RegisterLogbookMapping()
        {
            CreateMapAndReverseMap<LogbookEntry, LogbookEntryWithNodeOrDevice>();
            CreateMapAndReverseMap<LogbookEntry, LogbookEntryDto>();
            CreateMapAndReverseMap<LogbookEntryPermission, LogbookEntryPermissionDto>();
            CreateMapAndReverseMap<LogbookEntityTypeDefaultPermission, LogbookEntityTypeDefaultPermissionDto>();
            CreateMapAndReverseMap<DeviceWithLogbookEntryDto, LogbookEntryWithNodeOrDevice>();
            CreateMapAndReverseMap<NodeWithLogbookEntryDto, LogbookEntryWithNodeOrDevice>();

            AutoMapper.Mapper.CreateMap<LogbookEntryDto, LogbookEntryWithNodeOrDevice>();

            // map DeviceWithLogbookEntryDto to LogbookEntryWithNodeOrDevice
            AutoMapper.Mapper.CreateMap<DeviceWithLogbookEntryDto, LogbookEntryWithNodeOrDevice>()
                .ConstructUsing(s => AutoMapper.Mapper.Map<LogbookEntryDto, LogbookEntryWithNodeOrDevice>(s.LogbookEntry))
                .AfterMap((s, d) =>
                {
                    d.Device = AutoMapper.Mapper.Map<DeviceDto, Device>(s.Device);
                    d.KindOfLogbookEntry = KindOfLogbookEntry.Device;
                });

            // map NodeWithLogbookEntryDto to LogbookEntryWithNodeOrDevice
            AutoMapper.Mapper.CreateMap<NodeWithLogbookEntryDto, LogbookEntryWithNodeOrDevice>()
                .ConstructUsing(s => AutoMapper.Mapper.Map<LogbookEntryDto, LogbookEntryWithNodeOrDevice>(s.LogbookEntry))
                .AfterMap((s, d) =>
                {
                    d.Node = AutoMapper.Mapper.Map<NodeDto, Node>(s.Node);
                    d.KindOfLogbookEntry = KindOfLogbookEntry.ProductGroup;
                });

            // map LogbookEntryResponseDto
            AutoMapper.Mapper.CreateMap<LogbookEntryResponseDto, List<LogbookEntryWithNodeOrDevice>>()
                .ConstructUsing(s => s.LogbookEntries.EmptyListIfNull().Select(AutoMapper.Mapper.Map<LogbookEntryDto, LogbookEntryWithNodeOrDevice>).ToList());

            // map LogbookEntriesResponseDto
            AutoMapper.Mapper.CreateMap<LogbookEntriesResponseDto, List<LogbookEntryWithNodeOrDevice>>()
                .ConstructUsing(s =>
                    s.DeviceWithLogbookEntries.EmptyListIfNull().Select(AutoMapper.Mapper.Map<DeviceWithLogbookEntryDto, LogbookEntryWithNodeOrDevice>)
                        .Concat(s.NodeWithLogbookEntries.EmptyListIfNull().Select(AutoMapper.Mapper.Map<NodeWithLogbookEntryDto, LogbookEntryWithNodeOrDevice>)).ToList());
        }

        private static void RegisterLoginMapping()
        {
            // map LoginResponseDto
            AutoMapper.Mapper.CreateMap<LoginResponseDto, CurrentUser>()
                .AfterMap((s, d) => { d.GlobalPermissionFunctions = d.GlobalPermissionFunctions.EmptyListIfNull(); });
        }

        private static void RegisterManufacturerMapping()
        {
            CreateMapAndReverseMap<CompanyData, CompanyDataDto>();
            CreateMapAndReverseMap<ManufacturerRanking, ManufacturerRankingEnum>();
            AutoMapper.Mapper.CreateMap<Manufacturer, ManufacturerDto>();
            AutoMapper.Mapper.CreateMap<ManufacturerDto, Manufacturer>()
                .AfterMap((s, d) => { d.ManufacturerPermissionsForCurrentUser = d.ManufacturerPermissionsForCurrentUser.EmptyListIfNull(); });
            CreateMapAndReverseMap<ManufacturerGroup, ManufacturerGroupDto>();
            CreateMapAndReverseMap<ManufacturerNameMapping, ManufacturerNameMappingDto>();
			CreateMapAndReverseMap<ManufacturerPropertyDefinition, ManufacturerPropertyDefinitionDto>();
			CreateMapAndReverseMap<ManufacturerProperty, ManufacturerPropertyDto>();
        }
    }
}
