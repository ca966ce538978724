/*
 * Registers AutoMapper maps between service DTOs and client entities for parts lists, order list
 * items and device predecessor, successor and comparable data. RegisterPartsListMapping and
 * RegisterSuccessorDeviceMapping each add maps to the configuration expression they receive. The
 * Attach helpers are called only from the two ConstructUsing lambdas, which flatten node results
 * into one item list. Those lambdas map each item through Mapper and then copy node and parts list
 * data onto the result, so the item and enum maps must be usable through Mapper when they run.
 * Many maps end in AfterMap steps, which run after member mapping in the order they are chained.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Autofac;
using AutoMapper;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Devices.PredecessorAndSuccesor;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfDto;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Enums;
using Evlevel.Common.Extensions;
using DeviceComparableGroup = Lanvolia.WcfClient.Common.Entities.Devices.DeviceComparableGroup;
using DeviceComparableGroupWithComparables = Lanvolia.WcfClient.Common.Entities.Devices.DeviceComparableGroupWithComparables;
using Manufacturer = Lanvolia.WcfClient.Common.Entities.Manufacturers.Manufacturer;
using MappingConfigurationTemplateAutoMapper = Lanvolia.WcfClient.Business.Mapping.MappingConfig;
using NodeType = Lanvolia.WcfClient.Common.Enums.NodeType;

namespace Lanvolia.WcfClient.Business.Mapping
{
    public static partial class MappingConfig
    {
        /// <summary>
        /// Adds the parts list and order list maps, including the two list-to-response maps that
        /// turn per-node DTO groups into one flat list of items.
        /// </summary>
        private static void RegisterPartsListMapping(IMapperConfigurationExpression cfg)
        {
            CreateMapAndReverseMap<PartslistType, PartsListTypeEnum>(cfg);
            CreateMapAndReverseMap<PartsListExportInformationDto, PartsListExportInformation>(cfg);
            CreateMapAndReverseMap<PartsListExportItemInformationDto, PartsListExportItemInformation>(cfg);
            CreateMapAndReverseMap<PartsListExcelTemplateDto, PartsListExcelTemplate>(cfg);
            CreateMapAndReverseMap<PartsListTemplateInformationDto, PartsListTemplateInformation>(cfg);
            // The two directions are registered separately so that only the DTO-to-entity
            // direction carries the HasDocument step.
            cfg.CreateMap<PartsList, PartsListDto>();
            cfg.CreateMap<PartsListDto, PartsList>()
                .AfterMap((s, d) =>
                {
                    // HasDocument is derived, not mapped: a null or empty manual document name
                    // gives false, and any other name gives true.
                    d.HasDocument = !string.IsNullOrEmpty(s.PartsListManualDocumentName);
                });
            // OriginalPartsListItemId is ignored, so it keeps whatever the destination object
            // already holds. The AfterMap step then normalises the permissions list with
            // EmptyListIfNull.
            cfg.CreateMap<ComposedDeviceDto, PartsListItem>()
                .ForMember(dest => dest.OriginalPartsListItemId, m => m.Ignore())
                .AfterMap((s, d) =>
                {
                    d.ManufacturerPermissionsForCurrentUser = d.ManufacturerPermissionsForCurrentUser.EmptyListIfNull();
                });
            // Same rules as the ComposedDeviceDto-to-PartsListItem map, applied to the richer item
            // type that also carries parts list and node fields.
            cfg.CreateMap<ComposedDeviceDto, PartsListItemWithPartsListAndNode>()
                .ForMember(dest => dest.OriginalPartsListItemId, m => m.Ignore())
                .AfterMap((s, d) =>
                {
                    d.ManufacturerPermissionsForCurrentUser = d.ManufacturerPermissionsForCurrentUser.EmptyListIfNull();
                });

            // The two AfterMap steps run in chain order, so the permissions list has already
            // passed through EmptyListIfNull before MapPartsListItemDtoToPartsListItem runs.
            cfg.CreateMap<PartsListItemDto, PartsListItem>()
                .ForMember(d => d.UniversalApprovalId, m => m.Ignore())
                .AfterMap((s, d) => d.ManufacturerPermissionsForCurrentUser = d.ManufacturerPermissionsForCurrentUser.EmptyListIfNull())
                .AfterMap(MapPartsListItemDtoToPartsListItem);

            // Mirrors the PartsListItemDto map for order list items. UniversalApprovalId is again
            // ignored, and the permissions step again runs before
            // MapOrderListItemDtoToPartsListItem.
            cfg.CreateMap<OrderListItemDto, PartsListItem>()
                .ForMember(d => d.UniversalApprovalId, m => m.Ignore())
                .AfterMap((s, d) => d.ManufacturerPermissionsForCurrentUser = d.ManufacturerPermissionsForCurrentUser.EmptyListIfNull())
                .AfterMap(MapOrderListItemDtoToPartsListItem);

            // Flattens the nested Node onto the statistics entity. Each AfterMap reads s.Node, so
            // a null Node fails here, and s.Node.Id.Value throws InvalidOperationException when
            // the node has no id.
            cfg.CreateMap<PartsListStatisticsPerNodeInformationDto, PartsListStatisticsPerNodeInformation>()
                .AfterMap((s, t) => t.NodeId = s.Node.Id.Value)
                .AfterMap((s, t) => t.NodeName = new MultilanguageString(s.Node.NodeName))
                .AfterMap((s, t) => t.NodeNamePath = new MultilanguageString(s.Node.NodeNamePath))
                .AfterMap((s, t) => t.NodeType = Mapper.Map<NodeTypeEnum, NodeType>(s.Node.NodeType))
                .AfterMap((s, t) => t.DateCreated = s.Node.DateCreated)
                .AfterMap((s, t) => t.NodeEquipmentNumber = s.Node.EquipmentNumber);

            cfg.CreateMap<PartsListItem, PartsListItemDto>();
            // This map is the one the first list-to-response lambda calls through Mapper for every
            // item, so its AfterMap step runs before the node and parts list fields are stamped
            // on.
            cfg.CreateMap<PartsListItemDto, PartsListItemWithPartsListAndNode>()
                .AfterMap(MapPartsListItemDtoToPartsListItemWithPartsListAndNode);

            cfg.CreateMap<OrderListItemDto, PartsListItemWithPartsListAndNode>()
                .AfterMap(MapOrderListItemDtoToPartsListItemWithPartsListAndNode);

            // Builds the whole response inside ConstructUsing. Every node contributes one output
            // item per parts list item, in input order. For example, two nodes holding three and
            // two items give five items. An empty input list gives a response with an empty,
            // non-null PartsListItems.
            cfg.CreateMap<List<NodeWithPartsListsAndPartsListItemsDto>, PartsListItemsWithPartsListsAndNodesResponse>()
                .ConstructUsing((i, context) =>
                    {
                        var partsListItemsWithPartsListsAndNodesResponse =
                            new PartsListItemsWithPartsListsAndNodesResponse
                            {
                                PartsListItems = new List<PartsListItemWithPartsListAndNode>()
                            };

                        foreach (var nodeWithPartsListsAndPartsListItemsDto in i)
                        {
                            // Flattens all parts lists of the node into one sequence of item
                            // wrappers, passing both the parts list collection and each item
                            // collection through EmptyListIfNull first.
                            var partsListItemsWithNodePartsLists =
                                nodeWithPartsListsAndPartsListItemsDto.PartsListsWithPartsListItems
                                    .EmptyListIfNull()
                                    .SelectMany(x => x.PartsListItems.EmptyListIfNull());

                            foreach (var partsListItemDto in partsListItemsWithNodePartsLists)
                            {
                                // Only the inner PartsListItem is mapped here. The wrapper's
                                // inherited device property value is handled separately by
                                // AttachDevicePropertyToPartsListItemFromPartsListItem.
                                var newItem = Mapper.Map<PartsListItemDto, PartsListItemWithPartsListAndNode>(
                                    partsListItemDto.PartsListItem);
                                newItem.NodeType = Mapper.Map<NodeTypeEnum, NodeType>
                                    (nodeWithPartsListsAndPartsListItemsDto.Node.NodeType);
                                newItem.NodeEquipmentNumber = nodeWithPartsListsAndPartsListItemsDto.Node.EquipmentNumber;

                                AttachDevicePropertyToPartsListItemFromPartsListItem(partsListItemDto, newItem,
                                    nodeWithPartsListsAndPartsListItemsDto.InheritedDevicePropertyDefinition);

                                // Looks back up the parts list that owns this item wrapper. The
                                // wrapper was taken from these same lists, so First finds a match.
                                // If an equal wrapper appears in more than one list, the earliest
                                // of those lists wins.
                                var associatedPartsListDto =
                                    nodeWithPartsListsAndPartsListItemsDto.PartsListsWithPartsListItems.First(
                                      x => x.PartsListItems.EmptyListIfNull().Contains(partsListItemDto)).PartsList;

                                // The parts list fields are copied only when the parts list has an
                                // id. Otherwise the item keeps the values produced by the item
                                // map.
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

                                // Node names are attached last, after the item map and the parts
                                // list copy, so they replace any node name values the item map
                                // set.
                                AttachNodePropertiesToPartsListItemFromPartsListItem(newItem, nodeWithPartsListsAndPartsListItemsDto);

                                partsListItemsWithPartsListsAndNodesResponse.PartsListItems.Add(newItem);
                            }
                        }

                        return partsListItemsWithPartsListsAndNodesResponse;
                    });


            // Same flattening as the parts list variant, but it walks PartsListsWithOrderListItems
            // and maps each OrderListItem through the OrderListItemDto map registered above.
            cfg.CreateMap<List<NodeWithPartsListsAndOrderListItemsDto>, PartsListItemsWithPartsListsAndNodesResponse>()
                .ConstructUsing((i, context) =>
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
                            newItem.NodeEquipmentNumber = nodeWithPartsListsAndOrderListItemsDto.Node.EquipmentNumber;
                            AttachDevicePropertyToPartsListItemFromOrderListItem(orderListItemDto, newItem,
                                nodeWithPartsListsAndOrderListItemsDto.InheritedDevicePropertyDefinition);

                            // The owning parts list is found with Contains on its order list
                            // items. If several lists contain an equal item, the first list wins.
                            var associatedPartsListDto =
                                nodeWithPartsListsAndOrderListItemsDto.PartsListsWithOrderListItems.First(
                                  x => x.OrderListItems.EmptyListIfNull().Contains(orderListItemDto)).PartsList;

                            // As in the parts list variant, these parts list fields are copied
                            // only when the owning parts list has an id.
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

        /// <summary>
        /// Copies the node's name and name path and the equipment and sub-equipment names onto the
        /// item. NodeName goes through an explicit cast, while the other three values are wrapped
        /// with the MultilanguageString constructor.
        /// </summary>
        private static void AttachNodePropertiesToPartsListItemFromOrderListItem(PartsListItemWithPartsListAndNode partsListItemWithPartsListAndNode, NodeWithPartsListsAndOrderListItemsDto nodeWithPartsLists)
        {
            partsListItemWithPartsListAndNode.NodeName = (MultilanguageString)nodeWithPartsLists.Node.NodeName;
            partsListItemWithPartsListAndNode.NodeNamePath = new MultilanguageString(nodeWithPartsLists.Node.NodeNamePath);
            partsListItemWithPartsListAndNode.EquipmentName = new MultilanguageString(nodeWithPartsLists.EquipmentName);
            partsListItemWithPartsListAndNode.SubEquipmentName = new MultilanguageString(nodeWithPartsLists.SubEquipmentName);
        }

        /// <summary>
        /// Same copy as the order list variant, taking the names from a node that carries parts
        /// list items.
        /// </summary>
        private static void AttachNodePropertiesToPartsListItemFromPartsListItem(PartsListItemWithPartsListAndNode partsListItemWithPartsListAndNode, NodeWithPartsListsAndPartsListItemsDto nodeWithPartsLists)
        {
            partsListItemWithPartsListAndNode.NodeName = (MultilanguageString)nodeWithPartsLists.Node.NodeName;
            partsListItemWithPartsListAndNode.NodeNamePath = new MultilanguageString(nodeWithPartsLists.Node.NodeNamePath);
            partsListItemWithPartsListAndNode.EquipmentName = new MultilanguageString(nodeWithPartsLists.EquipmentName);
            partsListItemWithPartsListAndNode.SubEquipmentName = new MultilanguageString(nodeWithPartsLists.SubEquipmentName);
        }

        /// <summary>
        /// Sets the device property name and value only when the node supplies an inherited
        /// property definition. The name comes from that definition, and the value comes from the
        /// item wrapper. Without a definition, both fields keep the values from the item map.
        /// </summary>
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

        /// <summary>
        /// Order list counterpart of the helper above. The name comes from the node's definition
        /// and the value comes from the order list item wrapper.
        /// </summary>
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

        /// <summary>
        /// Adds the maps for predecessors, successors and comparable devices, in both directions,
        /// plus the comparable group maps.
        /// </summary>
        private static void RegisterSuccessorDeviceMapping(IMapperConfigurationExpression cfg)
        {
            // Entity-to-DTO maps need no extra step. Only the DTO-to-entity maps below carry the
            // device group step.
            cfg.CreateMap<PredecessorOrSuccessor, DeviceSubstitutionDto>();
            cfg.CreateMap<Predecessor, DeviceSubstitutionDto>();
            cfg.CreateMap<Successor, DeviceSubstitutionDto>();
            CreateMapAndReverseMap<DeviceComparable, DeviceComparableDto>(cfg);

            // After member mapping, a device flagged as a group gets KindOfDevice.DeviceGroup.
            // Non-group devices keep the mapped kind. Both s.Device and d.Device must be non-null
            // for this step.
            cfg.CreateMap<DeviceSubstitutionDto, PredecessorOrSuccessor>()
                .AfterMap((s, d) =>
                {
                    if (s.Device.IsDeviceGroup)
                        d.Device.KindOfDevice = KindOfDevice.DeviceGroup;
                });
            cfg.CreateMap<DeviceSubstitutionDto, Predecessor>()
                .AfterMap((s, d) =>
                {
                    if (s.Device.IsDeviceGroup)
                        d.Device.KindOfDevice = KindOfDevice.DeviceGroup;
                });
            cfg.CreateMap<DeviceSubstitutionDto, Successor>()
                .AfterMap((s, d) =>
                {
                    if (s.Device.IsDeviceGroup)
                        d.Device.KindOfDevice = KindOfDevice.DeviceGroup;
                });
            // Applies the same device group rule when a comparable DTO becomes a DeviceComparable
            // entity.
            cfg.CreateMap<DeviceComparableDto, DeviceComparable>()
                .AfterMap((s, d) =>
                {
                    if (s.Device.IsDeviceGroup)
                        d.Device.KindOfDevice = KindOfDevice.DeviceGroup;
                });

            cfg.CreateMap<DeviceComparableGroupWithComparablesDto, DeviceComparableGroupWithComparables>();

            // These register maps between comparable DTOs and the predecessor and successor types,
            // so a comparable can be turned into either one.
            CreateMapAndReverseMap<DeviceComparableDto, PredecessorOrSuccessor>(cfg);
            CreateMapAndReverseMap<DeviceComparableDto, Predecessor>(cfg);
            CreateMapAndReverseMap<DeviceComparableDto, Successor>(cfg);
            CreateMapAndReverseMap<DeviceComparableGroup, DeviceComparableGroupDto>(cfg);
        }
    }
}
