using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Autofac;
using AutoMapper;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.Common.Entities.Applications;
using Lanvolia.WcfClient.Common.Entities.Backup;
using Lanvolia.WcfClient.Common.Entities.Backup.Preview;
using Lanvolia.WcfClient.Common.Entities.Configurables;
using Lanvolia.WcfClient.Common.Entities.ConfigurationVersions;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Devices.PredecessorAndSuccesor;
using Lanvolia.WcfClient.Common.Entities.Logging;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.NodeEngineering;
using Lanvolia.WcfClient.Common.Entities.NodeFeatures;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.NodeTypeConfiguration;
using Lanvolia.WcfClient.Common.Entities.Partslists;
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Common.Entities.PartsListItemVariants;
using Lanvolia.WcfClient.Common.Entities.Testobject;
using Lanvolia.WcfClient.Common.Entities.Translateables;
using Lanvolia.WcfClient.Common.Entities.Transport;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Entities.Workflows;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.ExceptionHandling;
using Lanvolia.WcfClient.Common.ServiceProxy.Contracts;
using Lanvolia.WcfClient.DataAccess.Client;
using Lanvolia.WcfClient.DataAccess.Factories;
using Lanvolia.WcfDto;
using Lanvolia.WcfDto.Dto.Account;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Applications;
using Lanvolia.WcfDto.Dtos.Backup;
using Lanvolia.WcfDto.Dtos.Backup.Configuration;
using Lanvolia.WcfDto.Dtos.Backup.DeviceVariantConfigurations;
using Lanvolia.WcfDto.Dtos.Backup.DevicePropertyDefinitions;
using Lanvolia.WcfDto.Dtos.Backup.DevicePropertyGroupDefinitions;
using Lanvolia.WcfDto.Dtos.Backup.Manufacturers;
using Lanvolia.WcfDto.Dtos.Backup.NodeEngineering;
using Lanvolia.WcfDto.Dtos.Backup.NodeTypeConfigurations;
using Lanvolia.WcfDto.Dtos.Backup.NodeTypes;
using Lanvolia.WcfDto.Dtos.Backup.ParticipantAccessAreas;
using Lanvolia.WcfDto.Dtos.Backup.Partslists;
using Lanvolia.WcfDto.Dtos.Backup.Users;
using Lanvolia.WcfDto.Dtos.Backup.Workflows;
using Lanvolia.WcfDto.Dtos.Configurables;
using Lanvolia.WcfDto.Dtos.DeviceSearch;
using Lanvolia.WcfDto.Dtos.Grids;
using Lanvolia.WcfDto.Dtos.Logging;
using Lanvolia.WcfDto.Dtos.NodeFeatures;
using Lanvolia.WcfDto.Dtos.NodeListNodes;
using Lanvolia.WcfDto.Dtos.Nodes;
using Lanvolia.WcfDto.Dtos.NodeTypeConfigurations;
using Lanvolia.WcfDto.Dtos.Partslists;
using Lanvolia.WcfDto.Dtos.PartsLists;
using Lanvolia.WcfDto.Dtos.PartsListItemVariants;
using Lanvolia.WcfDto.Dtos.Products;
using Lanvolia.WcfDto.Dtos.Testobject;
using Lanvolia.WcfDto.Dtos.Translateables;
using Lanvolia.WcfDto.Dtos.Transport;
using Lanvolia.WcfDto.Dtos.Users;
using Lanvolia.WcfDto.Dtos.Workflows;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.Responses;
using Lanvolia.WcfDto.Search;
using Evlevel.Common.Extensions;
using DP = Lanvolia.WcfClient.Common.Entities.DeviceProperties;
using DPGD = Lanvolia.WcfClient.Common.Entities.DevicePropertyGroupDefinitions;
using DeviceComparableGroup = Lanvolia.WcfClient.Common.Entities.Devices.DeviceComparableGroup;
using DeviceComparableGroupWithComparables = Lanvolia.WcfClient.Common.Entities.Devices.DeviceComparableGroupWithComparables;
using Language = Lanvolia.WcfClient.Common.Entities.Applications.Language;
using Manufacturer = Lanvolia.WcfClient.Common.Entities.Manufacturers.Manufacturer;
using MappingConfigurationTemplateAutoMapper = Lanvolia.WcfClient.Business.Mapping.MappingConfig;
using NodeEngineering = Lanvolia.WcfClient.Common.Entities.NodeEngineering.NodeEngineering;
using NodeType = Lanvolia.WcfClient.Common.Enums.NodeType;
using DevicePropertyBundle = Lanvolia.WcfClient.Common.Entities.DevicePropertyGroupDefinitions.DevicePropertyBundle;

namespace Lanvolia.WcfClient.Business.Mapping
{
    public static partial class MappingConfig
    {
        private static void RegisterPartsListMapping()
        {
            CreateMapAndReverseMap<PartslistType, PartsListTypeEnum>();
            CreateMapAndReverseMap<PartsListExportInformationDto, PartsListExportInformation>();
            CreateMapAndReverseMap<PartsListExportItemInformationDto, PartsListExportItemInformation>();
            CreateMapAndReverseMap<PartsListExcelTemplateDto, PartsListExcelTemplate>();
            CreateMapAndReverseMap<PartsListTemplateInformationDto, PartsListTemplateInformation>();
            Mapper.CreateMap<PartsList, PartsListDto>();
            Mapper.CreateMap<PartsListDto, PartsList>()
                .AfterMap((s, d) =>
                {
                    d.HasDocument = !string.IsNullOrEmpty(s.PartsListManualDocumentName);
                });
            Mapper.CreateMap<ComposedDeviceDto, PartsListItem>()
                .ForMember(dest => dest.OriginalPartsListItemId, m => m.Ignore())
                .AfterMap((s, d) =>
                {
                    d.ManufacturerPermissionsForCurrentUser = d.ManufacturerPermissionsForCurrentUser.EmptyListIfNull();
                });
            Mapper.CreateMap<ComposedDeviceDto, PartsListItemWithPartsListAndNode>()
                .ForMember(dest => dest.OriginalPartsListItemId, m => m.Ignore())
                .AfterMap((s, d) =>
                {
                    d.ManufacturerPermissionsForCurrentUser = d.ManufacturerPermissionsForCurrentUser.EmptyListIfNull();
                });

            Mapper.CreateMap<PartsListItemDto, PartsListItem>()
                .ForMember(d => d.UniversalApprovalId, m => m.Ignore())
                .AfterMap((s, d) => d.ManufacturerPermissionsForCurrentUser = d.ManufacturerPermissionsForCurrentUser.EmptyListIfNull())
                .AfterMap(MapPartsListItemDtoToPartsListItem);

            Mapper.CreateMap<OrderListItemDto, PartsListItem>()
                .ForMember(d => d.UniversalApprovalId, m => m.Ignore())
                .AfterMap((s, d) => d.ManufacturerPermissionsForCurrentUser = d.ManufacturerPermissionsForCurrentUser.EmptyListIfNull())
                .AfterMap(MapOrderListItemDtoToPartsListItem);

            Mapper.CreateMap<PartsListStatisticsPerNodeInformationDto, PartsListStatisticsPerNodeInformation>()
                .AfterMap((s, t) => t.NodeId = s.Node.Id.Value)
                .AfterMap((s, t) => t.NodeName = new MultilanguageString(s.Node.NodeName))
                .AfterMap((s, t) => t.NodeNamePath = new MultilanguageString(s.Node.NodeNamePath))
                .AfterMap((s, t) => t.NodeType = Mapper.Map<NodeTypeEnum, NodeType>(s.Node.NodeType))
                .AfterMap((s, t) => t.DateCreated = s.Node.DateCreated)
                .AfterMap((s, t) => t.NodeEquipmentNumber = s.Node.EquipmentNumber);

            Mapper.CreateMap<PartsListItem, PartsListItemDto>();
            Mapper.CreateMap<PartsListItemDto, PartsListItemWithPartsListAndNode>()
                .AfterMap(MapPartsListItemDtoToPartsListItemWithPartsListAndNode);

            Mapper.CreateMap<OrderListItemDto, PartsListItemWithPartsListAndNode>()
                .AfterMap(MapOrderListItemDtoToPartsListItemWithPartsListAndNode);

            Mapper.CreateMap<List<NodeWithPartsListsAndPartsListItemsDto>, PartsListItemsWithPartsListsAndNodesResponse>()
                .ConstructUsing(i =>
                    {
                        var partsListItemsWithPartsListsAndNodesResponse =
                            new PartsListItemsWithPartsListsAndNodesResponse
                            {
                                PartsListItems = new List<PartsListItemWithPartsListAndNode>()
                            };

                        foreach (var nodeWithPartsListsAndPartsListItemsDto in i)
                        {
                            var partsListItemsWithNodePartsLists =
                                nodeWithPartsListsAndPartsListItemsDto.PartsListsWithPartsListItems
                                    .EmptyListIfNull()
                                    .SelectMany(x => x.PartsListItems.EmptyListIfNull());

                            foreach (var partsListItemDto in partsListItemsWithNodePartsLists)
                            {
                                var newItem = Mapper.Map<PartsListItemDto, PartsListItemWithPartsListAndNode>(
                                    partsListItemDto.PartsListItem);
                                newItem.NodeType = Mapper.Map<NodeTypeEnum, NodeType>
                                    (nodeWithPartsListsAndPartsListItemsDto.Node.NodeType);
                                newItem.NodeEquipmentNumber = nodeWithPartsListsAndPartsListItemsDto.Node.EquipmentNumber;

                                AttachDevicePropertyToPartsListItemFromPartsListItem(partsListItemDto, newItem,
                                    nodeWithPartsListsAndPartsListItemsDto.InheritedDevicePropertyDefinition);

                                var associatedPartsListDto =
                                    nodeWithPartsListsAndPartsListItemsDto.PartsListsWithPartsListItems.First(
                                      x => x.PartsListItems.Contains(partsListItemDto)).PartsList;

                                if (associatedPartsListDto.Id.HasValue)
                                {
                                    newItem.PartsListId = associatedPartsListDto.Id.Value;
                                    newItem.IsValid = associatedPartsListDto.IsValid;
                                    newItem.PartsListDateCreated = associatedPartsListDto.DateCreated;

                                    newItem.IsElectrical = associatedPartsListDto.IsElectrical;
                                    newItem.IsFluidic = associatedPartsListDto.IsFluidic;
                                    newItem.IsMechanical = associatedPartsListDto.IsMechanical;

                                    newItem.PartsListType = Mapper.Map<PartsListTypeEnum, PartslistType>
                                        (associatedPartsListDto.PartsListType);
                                }

                                AttachNodePropertiesToPartsListItemFromPartsListItem(newItem, nodeWithPartsListsAndPartsListItemsDto);

                                partsListItemsWithPartsListsAndNodesResponse.PartsListItems.Add(newItem);
                            }
                        }

                        return partsListItemsWithPartsListsAndNodesResponse;
                    });

            Mapper.CreateMap<OrderListItemDto, PartsListItemWithPartsListAndNode>();

            Mapper.CreateMap<List<NodeWithPartsListsAndOrderListItemsDto>, PartsListItemsWithPartsListsAndNodesResponse>()
                .ConstructUsing(i =>
                {
                    var partsListItemsWithPartsListsAndNodesResponse = new PartsListItemsWithPartsListsAndNodesResponse();
                    partsListItemsWithPartsListsAndNodesResponse.PartsListItems =
                        new List<PartsListItemWithPartsListAndNode>();

                    foreach (var nodeWithPartsListsAndOrderListItemsDto in i)
                    {
                        var partsListItemsWithNodePartsLists =
                            nodeWithPartsListsAndOrderListItemsDto.PartsListsWithOrderListItems
                                .EmptyListIfNull()
                                .SelectMany(x => x.OrderListItems.EmptyListIfNull());

                        foreach (var orderListItemDto in partsListItemsWithNodePartsLists)
                        {
                            var newItem = Mapper.Map<OrderListItemDto, PartsListItemWithPartsListAndNode>(orderListItemDto.OrderListItem);
                            newItem.NodeType = Mapper.Map<NodeTypeEnum, NodeType>(nodeWithPartsListsAndOrderListItemsDto.Node.NodeType);
                            AttachDevicePropertyToPartsListItemFromOrderListItem(orderListItemDto, newItem,
                                nodeWithPartsListsAndOrderListItemsDto.InheritedDevicePropertyDefinition);

                            var associatedPartsListDto =
                                nodeWithPartsListsAndOrderListItemsDto.PartsListsWithOrderListItems.First(
                                  x => x.OrderListItems.Contains(orderListItemDto)).PartsList;

                            if (associatedPartsListDto.Id.HasValue)
                            {
                                newItem.PartsListDateCreated = associatedPartsListDto.DateCreated;
                                newItem.PartsListId = associatedPartsListDto.Id.Value;
                                newItem.IsValid = associatedPartsListDto.IsValid;

                                newItem.IsElectrical = associatedPartsListDto.IsElectrical;
                                newItem.IsFluidic = associatedPartsListDto.IsFluidic;
                                newItem.IsMechanical = associatedPartsListDto.IsMechanical;

                                newItem.PartsListType = Mapper.Map<PartsListTypeEnum, PartslistType>
                                    (associatedPartsListDto.PartsListType);
                            }

                            AttachNodePropertiesToPartsListItemFromOrderListItem(newItem, nodeWithPartsListsAndOrderListItemsDto);

                            partsListItemsWithPartsListsAndNodesResponse.PartsListItems.Add(newItem);
                        }
                    }

                    return partsListItemsWithPartsListsAndNodesResponse;
                });
        }

        private static void AttachNodePropertiesToPartsListItemFromOrderListItem(PartsListItemWithPartsListAndNode partsListItemWithPartsListAndNode, NodeWithPartsListsAndOrderListItemsDto nodeWithPartsLists)
        {
            partsListItemWithPartsListAndNode.NodeName = (MultilanguageString)nodeWithPartsLists.Node.NodeName;
            partsListItemWithPartsListAndNode.NodeNamePath = new MultilanguageString(nodeWithPartsLists.Node.NodeNamePath);
            partsListItemWithPartsListAndNode.EquipmentName = new MultilanguageString(nodeWithPartsLists.EquipmentName);
            partsListItemWithPartsListAndNode.SubEquipmentName = new MultilanguageString(nodeWithPartsLists.SubEquipmentName);
        }

        private static void AttachNodePropertiesToPartsListItemFromPartsListItem(PartsListItemWithPartsListAndNode partsListItemWithPartsListAndNode, NodeWithPartsListsAndPartsListItemsDto nodeWithPartsLists)
        {
            partsListItemWithPartsListAndNode.NodeName = (MultilanguageString)nodeWithPartsLists.Node.NodeName;
            partsListItemWithPartsListAndNode.NodeNamePath = new MultilanguageString(nodeWithPartsLists.Node.NodeNamePath);
            partsListItemWithPartsListAndNode.EquipmentName = new MultilanguageString(nodeWithPartsLists.EquipmentName);
            partsListItemWithPartsListAndNode.SubEquipmentName = new MultilanguageString(nodeWithPartsLists.SubEquipmentName);
        }

        private static void AttachDevicePropertyToPartsListItemFromPartsListItem(
            PartsListItemWithDefaultDevicePropertiesDto partsListItemDto,
            PartsListItemWithPartsListAndNode newItem, DevicePropertyDefinitionDto inheritedDevicePropertyDefinition)
        {
            if (inheritedDevicePropertyDefinition != null)
            {
                newItem.DevicePropertyName = inheritedDevicePropertyDefinition.PropertyName;
                newItem.DevicePropertyValue = partsListItemDto.InheritedDefaultDevicePropertyValue;
            }
        }

        private static void AttachDevicePropertyToPartsListItemFromOrderListItem(
            OrderListItemWithDefaultDevicePropertiesDto partsListItemDto,
            PartsListItemWithPartsListAndNode newItem, DevicePropertyDefinitionDto inheritedDevicePropertyDefinition)
        {
            if (inheritedDevicePropertyDefinition != null)
            {
                newItem.DevicePropertyName = inheritedDevicePropertyDefinition.PropertyName;
                newItem.DevicePropertyValue = partsListItemDto.InheritedDefaultDevicePropertyValue;
            }
        }

        private static void RegisterSuccessorDeviceMapping()
        {
            Mapper.CreateMap<PredecessorOrSuccessor, DeviceSubstitutionDto>();
            Mapper.CreateMap<Predecessor, DeviceSubstitutionDto>();
            Mapper.CreateMap<Successor, DeviceSubstitutionDto>();
            CreateMapAndReverseMap<DeviceComparable, DeviceComparableDto>();

            Mapper.CreateMap<DeviceSubstitutionDto, PredecessorOrSuccessor>()
                .AfterMap((s, d) =>
                {
                    if (s.Device.IsDeviceGroup)
                        d.Device.KindOfDevice = KindOfDevice.DeviceGroup;
                });
            Mapper.CreateMap<DeviceSubstitutionDto, Predecessor>()
                .AfterMap((s, d) =>
                {
                    if (s.Device.IsDeviceGroup)
                        d.Device.KindOfDevice = KindOfDevice.DeviceGroup;
                });
            Mapper.CreateMap<DeviceSubstitutionDto, Successor>()
                .AfterMap((s, d) =>
                {
                    if (s.Device.IsDeviceGroup)
                        d.Device.KindOfDevice = KindOfDevice.DeviceGroup;
                });
            Mapper.CreateMap<DeviceComparableDto, DeviceComparable>()
                .AfterMap((s, d) =>
                {
                    if (s.Device.IsDeviceGroup)
                        d.Device.KindOfDevice = KindOfDevice.DeviceGroup;
                });

            Mapper.CreateMap<DeviceComparableGroupWithComparablesDto, DeviceComparableGroupWithComparables>();

            CreateMapAndReverseMap<DeviceComparableDto, PredecessorOrSuccessor>();
            CreateMapAndReverseMap<DeviceComparableDto, Predecessor>();
            CreateMapAndReverseMap<DeviceComparableDto, Successor>();
            CreateMapAndReverseMap<DeviceComparableGroup, DeviceComparableGroupDto>();
        }
    }
}
