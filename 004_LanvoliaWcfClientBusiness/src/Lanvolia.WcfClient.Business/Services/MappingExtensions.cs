/*
 * Converts the service's DTOs into the client's entity model through static extension methods.
 * Device data comes in as a DeviceResponseDto whose devices, CAE data and properties are first
 * joined by device id into ComposedDeviceDto objects. Those are later turned into ComposedDevice
 * entities by AttachComposedDeviceProperties, which the parts-list, history and neglected-document
 * mappers also reuse to fill their device part. Universal approvals take their own path, getting
 * fixed kind and status values plus a placeholder node and link. Collection mappers return a new
 * empty list for null input and a deferred Select otherwise. Enums are converted by numeric cast.
 */
using AutoMapper;
using Lanvolia.Common;
using Lanvolia.Common.Extensions;
using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;
using Lanvolia.WcfClient.Common.Entities.Devices.PredecessorAndSuccesor;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.NodeLinks;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Common.Entities.UniversalApprovals;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Business.Services {
    public static class MappingExtensions {

        #region DeviceResponseDto -> List<ComposedDeviceDto>

        /// <summary>
        /// Builds one ComposedDeviceDto per device, pairing it with its CAE record by device id and
        /// then attaching its properties; node-device links are not attached here. A null dto or a
        /// null Devices list yields an empty list. A device id that is null throws at Id.Value, and
        /// CAE records with duplicate ids make ToDictionary throw.
        /// </summary>
        public static IEnumerable<ComposedDeviceDto> MapToComposedDeviceDtosForDeviceCache(this DeviceResponseDto dto) {
            if (dto?.Devices == null) {
                return new List<ComposedDeviceDto>();
            }

            // CAE records are indexed by Id so that each device's lookup is a dictionary hit
            // instead of a scan of the whole list.
            var dictDeviceCaeData = dto.DeviceCaeData.EmptyListIfNull().Select(x => x).ToDictionary(x => x.Id, x => x);

            List<ComposedDeviceDto> composedDevices = dto.Devices.Select(
            deviceDto => {
                // Devices with no matching CAE record get a null DeviceCaeRuplan rather than
                // failing.
                DeviceCaeRuplanDto caeRuplanDto = ((Dictionary<int?, DeviceCaeRuplanDto>)dictDeviceCaeData).GetValueOrDefault((int?)deviceDto.Id.Value, (DeviceCaeRuplanDto)null);
                return new ComposedDeviceDto() {
                    Device = deviceDto,
                    DeviceCaeRuplan = caeRuplanDto
                };
            }).ToList();

            // The list is materialized before this call, so the properties assigned inside
            // AttachDeviceProperties stay on the objects that are returned.
            composedDevices.AttachDeviceProperties(dto.DeviceProperties);
            return composedDevices;
        }

        #region Attach sub-lists to List<ComposedDeviceDto>
        /// <summary>
        /// Groups the properties by DeviceId and gives each composed device its own group. For
        /// example, properties for devices 7, 7 and 9 become {7: [a, b], 9: [c]}; device 7 gets [a,
        /// b] and device 8 gets a new empty list. Null or empty input returns early and leaves
        /// every device's existing DeviceProperties as they were. The assignments are made on the
        /// enumerated elements, so the caller has to pass a materialized collection.
        /// </summary>
        public static void AttachDeviceProperties(this IEnumerable<ComposedDeviceDto> composedDeviceDtos, IList<DevicePropertyDto> deviceProperties) {
            if (deviceProperties == null || deviceProperties.Count == 0) {
                return; // Nothing needs to be attached
            }

            // Grouping before building the dictionary means each DeviceId key is unique, so
            // ToDictionary cannot fail on repeated device ids.
            var dictDeviceProperties = deviceProperties.EmptyListIfNull().GroupBy(x => x.DeviceId).ToDictionary(x => x.Key, x => x.ToList());

            foreach (var d in composedDeviceDtos) {
                // A device with a null Id throws at Id.Value.
                d.DeviceProperties = ((Dictionary<int, List<DevicePropertyDto>>)dictDeviceProperties).GetValueOrDefault((int)d.Device.Id.Value, new List<DevicePropertyDto>());
            }
        }

        /// <summary>
        /// Works like AttachDeviceProperties but for NodeDeviceLinks. Devices that have no links in
        /// non-empty input get an empty list. Null or empty input leaves every device's
        /// NodeDeviceLinks untouched.
        /// </summary>
        public static void AttachNodeDeviceLinks(this IEnumerable<ComposedDeviceDto> composedDeviceDtos, IList<NodeDeviceLinkDto> nodeDeviceLinkDtos) {
            if (nodeDeviceLinkDtos == null || nodeDeviceLinkDtos.Count == 0) {
                return; // Nothing needs to be attached
            }

            var dictNodeDeviceLinkDtos = nodeDeviceLinkDtos.EmptyListIfNull().GroupBy(x => x.DeviceId).ToDictionary(x => x.Key, x => x.ToList());

            foreach (var d in composedDeviceDtos) {
                d.NodeDeviceLinks = ((Dictionary<int, List<NodeDeviceLinkDto>>)dictNodeDeviceLinkDtos).GetValueOrDefault((int)d.Device.Id.Value, new List<NodeDeviceLinkDto>());
            }
        }
        #endregion
        #endregion

        #region DTO -> ENTITY
        /// <summary>
        /// The per-item mapping is deferred. Each enumeration of the result creates new
        /// Manufacturer objects, and any exception from an element surfaces only when the result is
        /// enumerated.
        /// </summary>
        public static IEnumerable<Manufacturer> MapToManufacturer(this IEnumerable<ManufacturerDto> dto) {
            if (dto == null) {
                return new List<Manufacturer>();
            }

            return dto.Select(x => x.MapToManufacturer());
        }

        /// <summary>
        /// The result is deferred, so each enumeration builds fresh ComposedDevice instances.
        /// Changes made to the entities from one enumeration are lost if the sequence is enumerated
        /// again.
        /// </summary>
        public static IEnumerable<ComposedDevice> MapToComposedDevices(this IEnumerable<ComposedDeviceDto> dto) {
            if (dto == null) {
                return new List<ComposedDevice>();
            }

            return dto.Select(x => x.MapToComposedDevice());
        }

        /// <summary>
        /// Because of deferred execution, UniversalApprovalDoesNotExistAnymoreException for an
        /// approval without ApprovedInNodeId is thrown when the result is enumerated, not when this
        /// method is called.
        /// </summary>
        public static IEnumerable<UniversalApproval> MapToUniversalApprovals(this IEnumerable<UniversalApprovalDto> dto) {
            if (dto == null) {
                return new List<UniversalApproval>();
            }

            return dto.Select(x => x.MapToUniversalApproval());
        }

        /// <summary>
        /// The same node instance is shared by every mapped approval.
        /// </summary>
        public static IEnumerable<UniversalApproval> MapToUniversalApprovalsAndAttachNode(this IEnumerable<UniversalApprovalDto> dto, Node node) {
            if (dto == null) {
                return new List<UniversalApproval>();
            }
            return dto.Select(x => x.MapToUniversalApprovalAndAttachNode(node));
        }

        /// <summary>
        /// ToList forces the mapping to run here, so a missing ApprovedInNodeId throws at this
        /// point. It also means FixMultiLanguageStrings changes the same objects that are returned;
        /// on a deferred sequence those changes would be lost. A null list yields an empty list.
        /// </summary>
        public static List<UniversalApproval> MapToUniversalApprovalsAndAttachNodeAndFixMultiLanguageStrings(this List<UniversalApprovalDto> universalApprovals, Node node, List<Lanvolia.WcfClient.Common.Entities.Language.Language> languages) {

            var items = universalApprovals.MapToUniversalApprovalsAndAttachNode(node).ToList();

            items.FixMultiLanguageStrings(languages);

            return items;
        }

        /// <summary>
        /// A null dto throws on member access. A null Nodes list becomes an empty Nodes list.
        /// </summary>
        public static SelectNodeResponse MapSelectNodeResponse(this SelectNodeResponseDto dto) {
            return new SelectNodeResponse {
                Nodes = dto.Nodes.MapToNodes().ToList(),
                ChooseableNodeIds = dto.ChooseableNodeIds.EmptyIfNull().ToList()
            };
        }

        public static IEnumerable<NodeDeviceLink> MapNodeDeviceLinks(this IEnumerable<NodeDeviceLinkDto> dto) {
            if (dto == null) {
                return new List<NodeDeviceLink>();
            }

            return dto.Select(x => x.MapNodeDeviceLink());
        }

        public static IEnumerable<Node> MapToNodes(this IEnumerable<NodeDto> dto) {
            if (dto == null) {
                return new List<Node>();
            }

            return dto.Select(x => x.MapToNode());
        }

        /// <summary>
        /// Copies the node field by field, casting enum types by numeric value and wrapping the
        /// name, path and description as multilanguage strings. A null permission list becomes an
        /// empty list.
        /// </summary>
        public static Node MapToNode(this NodeDto dto) {
            return new Node {
                Id = dto.Id,
                NodeType = dto.NodeType.MapNodeType(),
                NodeStatus = dto.NodeStatus.MapNodeStatus(),
                Description = dto.Description.AsMultilanguageString(),
                NodeName = dto.NodeName.AsMultilanguageString(),

                MultiplierForPartsLists = dto.MultiplierForPartsLists,
                AllowAddApprovedDevices = dto.AllowAddApprovedDevices,
                AllowAddRequestNewDevices = dto.AllowAddRequestNewDevices,
                AllowAssignmentToCae = dto.AllowAssignmentToCae,
                DefaultDevicePropertyDefinitionId = dto.DefaultDevicePropertyDefinitionId,
                HasNodeData = dto.HasNodeData,
                InheritedDefaultDevicePropertyDefinitionId = dto.InheritedDefaultDevicePropertyDefinitionId,
                InheritedOrderedAt = dto.InheritedOrderedAt,
                IsHidden = dto.IsHidden,
                IsUnderContract = dto.IsUnderContract,
                IsVisibleToAllUsers = dto.IsVisibleToAllUsers,
                NodeChapterNumber = dto.NodeChapterNumber,
                NodeChapterNumberPath = dto.NodeChapterNumberPath,
                NodeData = dto.NodeData,
                NodeNamePath = dto.NodeNamePath.AsMultilanguageString(),
                NodePermissionsForCurrentUser = dto.NodePermissionsForCurrentUser.MapNodePermissions().ToList(),
                ParentId = dto.ParentId,
                OrderedAt = dto.OrderedAt,
                DateCreated = dto.DateCreated,
                DateUpdated = dto.DateUpdated,
                UserNameCreated = dto.UserNameCreated,
                UserNameUpdated = dto.UserNameUpdated,
                EquipmentNumber = dto.EquipmentNumber
            };
        }

        /// <summary>
        /// Before mapping, any item whose ComposedDevice stub carries a device id gets that stub
        /// replaced by the full entry in devices with the same id. This changes the input items
        /// themselves. Single throws InvalidOperationException when devices holds no match or more
        /// than one match for an id.
        /// </summary>
        public static IEnumerable<PartsListItem> MapToPartsListItem(this IEnumerable<OrderListItemDto> dto, IEnumerable<ComposedDeviceDto> devices) {
            if (dto == null) {
                return new List<PartsListItem>();
            }

            // The filter on a non-null Device.Id means items without a device reference keep their
            // ComposedDevice as it is, whether null or a stub without an id.
            dto.Where(p => p.ComposedDevice?.Device.Id != null).ForEach(p => p.ComposedDevice = devices.Single(d => d.Device.Id == p.ComposedDevice.Device.Id));

            return dto.Select(x => x.MapToPartsListItem());
        }

        /// <summary>
        /// Deferred like the other collection mappers; a null input gives an empty list.
        /// </summary>
        public static IEnumerable<NodeDeviceLinkHistoryActionEntryWithDevice> MapToNodeDeviceLinkHistoryActionEntryWithDevices (this IEnumerable<NodeDeviceLinkHistoryActionEntryDto> dto) {
            if (dto == null) {
                return new List<NodeDeviceLinkHistoryActionEntryWithDevice>();
            }

            return dto.Select(x => x.MapToNodeDeviceLinkHistoryActionEntryWithDevice());
        }

        /// <summary>
        /// Approval history entries are mapped into the same entry type used for node-device-link
        /// history, so both kinds can be shown together.
        /// </summary>
        public static IEnumerable<NodeDeviceLinkHistoryActionEntryWithDevice> MapToNodeDeviceLinkHistoryActionEntryWithDevices(this IEnumerable<UniversalApprovalHistoryActionEntryDto> dto) {
            if (dto == null) {
                return new List<NodeDeviceLinkHistoryActionEntryWithDevice>();
            }

            return dto.Select(x => x.MapToNodeDeviceLinkHistoryActionEntryWithDevice());
        }

        /// <summary>
        /// Items with a DeviceId get ComposedDevice set to the entry in devices whose Device.Id
        /// equals it. For example, an item with DeviceId 12 receives the composed device with id
        /// 12. This changes the input items, and Single throws if id 12 is missing from devices or
        /// appears more than once.
        /// </summary>
        public static IEnumerable<PartsListItem> MapToPartsListItem(this IEnumerable<PartsListItemDto> dto, IEnumerable<ComposedDeviceDto> devices) {
            if (dto == null) {
                return new List<PartsListItem>();
            }

            dto.Where(p => p.DeviceId.HasValue).ForEach(p => p.ComposedDevice = devices.Single(d => d.Device.Id == p.DeviceId));

            return dto.Select(x => x.MapToPartsListItem());
        }

        /// <summary>
        /// Null input gives an empty list; otherwise each entry is mapped lazily on enumeration.
        /// </summary>
        public static IEnumerable<DeviceWithNeglectedDocumentInformation> MapToDeviceWithNeglectedDocumentInformation(this IEnumerable<DeviceWithNeglectedDocumentInformationDto> dto) {
            if (dto == null) {
                return new List<DeviceWithNeglectedDocumentInformation>();
            }

            return dto.Select(x => x.MapToDeviceWithNeglectedDocumentInformation());
        }
        #endregion

        #region Single DTOs -> ENTITY

        #region UniversalApproval

        /// <summary>
        /// A null dto produces a blank UniversalApproval, because AttachUniversalApprovalProperties
        /// returns early on null.
        /// </summary>
        public static UniversalApproval MapToUniversalApproval(this UniversalApprovalDto dto) {
            var item = new UniversalApproval();
            item.AttachUniversalApprovalProperties(dto);
            return item;
        }

        /// <summary>
        /// This has to run after AttachUniversalApprovalProperties, because that call creates the
        /// NodeDeviceLinks whose type is set here. Replacing Nodes drops the placeholder node that
        /// carried only ApprovedInNodeId. A null node leaves a list holding null, and the link
        /// types stay as they were.
        /// </summary>
        public static UniversalApproval MapToUniversalApprovalAndAttachNode(this UniversalApprovalDto dto, Node node) {
            var item = new UniversalApproval();
            item.AttachUniversalApprovalProperties(dto);

            // add Node the the Nodes list
            item.Nodes = new List<Node> { node };
            foreach (var nodeDeviceLink in item.NodeDeviceLinks) {
                if (node!=null) {
                    // The link type is derived from the node's type, so links from approvals
                    // attached to different node types end up with different link types.
                    nodeDeviceLink.LinkType = node.NodeType.ToNodeDeviceLinkType();
                }
            }

            return item;
        }
        #endregion

        /// <summary>
        /// Applies the single-item overload to each approval in place; the sequence must be
        /// materialized for the changes to last.
        /// </summary>
        public static void FixMultiLanguageStrings(this IEnumerable<UniversalApproval> list, IList<Lanvolia.WcfClient.Common.Entities.Language.Language> languages) {
            foreach (var item in list) {
                item.FixMultiLanguageStrings(languages);
            }
        }

        /// <summary>
        /// Rebuilds the Device-level Denomination and Description as new MultilanguageString
        /// objects from the values the approval holds. It then calls
        /// FillAllNotSetLanguagesOfTheMultiLanguageString with the given languages on each. The
        /// assignments go through a Device-typed reference, the same way
        /// AttachUniversalApprovalProperties sets these members.
        /// </summary>
        public static void FixMultiLanguageStrings(this UniversalApproval u, IList<Lanvolia.WcfClient.Common.Entities.Language.Language> languages) {
            Device device = u;
            device.Denomination = new MultilanguageString(u.Denomination);
            device.Denomination.FillAllNotSetLanguagesOfTheMultiLanguageString(languages);
            device.Description = new MultilanguageString(u.Description);
            device.Description.FillAllNotSetLanguagesOfTheMultiLanguageString(languages);
        }

        /// <summary>
        /// The numeric cast does not check the value. An enum value with no counterpart passes
        /// through as an undefined DeviceStatus instead of failing, so the two enums must keep
        /// matching numeric values.
        /// </summary>
        public static DeviceStatus MapDeviceStatus(this DeviceStatusEnum dto) {
            return (DeviceStatus)dto;
        }

        /// <summary>
        /// Fills an approval from its DTO. A null dto is a no-op. A missing ApprovedInNodeId throws
        /// UniversalApprovalDoesNotExistAnymoreException before any field is written, so a partly
        /// filled entity never escapes. KindOfDevice and DeviceStatus are always set to
        /// UniversalApproval whatever the DTO says.
        /// </summary>
        private static void AttachUniversalApprovalProperties(this UniversalApproval item, UniversalApprovalDto dto) {
            if (dto == null) {
                return;
            }

            if (!dto.ApprovedInNodeId.HasValue) {
                throw new UniversalApprovalDoesNotExistAnymoreException();
            }

            item.Id = dto.Id;
            item.KindOfDevice = KindOfDevice.UniversalApproval;
            item.DeviceStatus = DeviceStatus.UniversalApproval;
            item.ArticleNumber = dto.ArticleNumber;
            item.ArticleType = dto.ArticleType;
            item.ReferenceUniversalApprovalId = dto.ReferenceUniversalApprovalId;
            item.ApprovedInNodeId = dto.ApprovedInNodeId;
            item.ApprovedInNodeNamePath = dto.ApprovedInNodeNamePath.AsMultilanguageString();
            item.AdditionallyApproveByArticleNumberAndArticleType = dto.AdditionallyApproveByArticleNumberAndArticleType;
            item.Standard = dto.Standard;
            item.IsRegexPattern = dto.IsRegexPattern;
            item.DeviceClassId = dto.DeviceClassId;
            item.DeviceClassName = dto.DeviceClassName;
            item.DeviceTypeId = dto.DeviceTypeId;
            item.DeviceTypeName = dto.DeviceTypeName.AsMultilanguageString();
            item.Note = dto.Note;
            item.Remark = (MultilanguageString)dto.Remark;
            item.DateCreated = dto.DateCreated;
            item.DateUpdated = dto.DateUpdated;
            item.UserIdCreated = dto.UserIdCreated;
            item.UserIdUpdated = dto.UserIdUpdated;
            item.UserNameCreated = dto.UserNameCreated;
            item.UserNameUpdated = dto.UserNameUpdated;
            item.ApprovedInNodePermissionsForCurrentUser = dto.ApprovedInNodePermissionsForCurrentUser.MapNodePermissions().ToList();
            item.ManufacturerPermissionsForCurrentUser = dto.ManufacturerPermissionsForCurrentUser.MapManufacturerPermissions().ToList();

            // Approvals without a manufacturer are assigned the Independent default manufacturer's
            // name and id, so ManufacturerId is always set after this step.
            if (dto.ManufacturerId.HasValue) {
                item.ManufacturerName = dto.ManufacturerName;
                item.ManufacturerId = dto.ManufacturerId.Value;
            } else {
                item.ManufacturerName = DefaultManufacturers.Independent.ManufacturerName;
                item.ManufacturerId = DefaultManufacturers.Independent.Id.Value;
            }

            // Without a ranking in the DTO, ManufacturerRanking keeps whatever value the new
            // entity starts with.
            if (dto.ManufacturerRanking.HasValue) {
                item.ManufacturerRanking = dto.ManufacturerRanking.Value.MapManufacturerRanking();
            }

            // Adds a placeholder node holding only the approving node's id, and a link from this
            // approval to that node. Id.Value throws InvalidOperationException if the DTO has no
            // Id.
            item.Nodes.Add(new Node { Id = item.ApprovedInNodeId });
            item.NodeDeviceLinks.Add(new NodeDeviceLink { DeviceId = item.Id.Value, NodeId = item.ApprovedInNodeId.Value });

            // Denomination and Description are each written twice: as a MultilanguageString
            // through the Device-typed reference, and as the raw string through the approval. Null
            // or empty DTO values leave both untouched.
            Device device = item;
            if (!string.IsNullOrEmpty(dto.Denomination)) {
                device.Denomination = new MultilanguageString(dto.Denomination);
                item.Denomination = dto.Denomination;
            }

            if (!string.IsNullOrEmpty(dto.Description)) {
                device.Description = new MultilanguageString(dto.Description);
                item.Description = dto.Description;
            }
        }

        #region History entries

        /// <summary>
        /// Maps an approval history entry. dto.UniversalApproval is dereferenced without a check,
        /// so it must be non-null. Only identity and approval-rule fields are copied; device
        /// details are not.
        /// </summary>
        private static NodeDeviceLinkHistoryActionEntryWithDevice MapToNodeDeviceLinkHistoryActionEntryWithDevice(this UniversalApprovalHistoryActionEntryDto dto) {
            var item = new NodeDeviceLinkHistoryActionEntryWithDevice();
            item.ChangeLogChangeState = MapMflHistoryChangeLogState(dto.ChangeLogChangeState);
            item.ChangeLogCreatedAt = dto.ChangeLogCreatedAt;
            item.ChangeLogDateUpdated = dto.ChangeLogDateUpdated;
            item.ChangeLogUserNameUpdated = dto.ChangeLogUserNameUpdated;
            item.Id = dto.UniversalApproval.Id;
            item.ApprovedInNodeId = dto.UniversalApproval.ApprovedInNodeId;
            item.AdditionallyApproveByArticleNumberAndArticleType = dto.UniversalApproval.AdditionallyApproveByArticleNumberAndArticleType;
            item.IsRegexPattern = dto.UniversalApproval.IsRegexPattern;
            item.ReferenceUniversalApprovalId = dto.UniversalApproval.ReferenceUniversalApprovalId;
            return item;
        }

        /// <summary>
        /// Id starts as the link's DeviceId. When a ComposedDevice is present,
        /// AttachComposedDeviceProperties overwrites Id with ComposedDevice.Device.Id and fills all
        /// the device fields.
        /// </summary>
        private static NodeDeviceLinkHistoryActionEntryWithDevice MapToNodeDeviceLinkHistoryActionEntryWithDevice(this NodeDeviceLinkHistoryActionEntryDto dto) {
            var item = new NodeDeviceLinkHistoryActionEntryWithDevice {
                Id = dto.DeviceId,
                ChangeLogChangeState = MapMflHistoryChangeLogState(dto.ChangeLogChangeState),
                ChangeLogCreatedAt = dto.ChangeLogCreatedAt,
                ChangeLogDateUpdated = dto.ChangeLogDateUpdated,
                ChangeLogUserNameUpdated = dto.ChangeLogUserNameUpdated
            };

            if (dto.ComposedDevice != null) {
                item.AttachComposedDeviceProperties(dto.ComposedDevice);
            }

            return item;
        }

        /// <summary>
        /// The comparison is exact and case-sensitive. Only "Added" and "Deleted" are recognized;
        /// null, "added" or any other text maps to Modified.
        /// </summary>
        private static MflHistoryChangeLogState MapMflHistoryChangeLogState(string dto) {
            if (dto == "Added") {
                return MflHistoryChangeLogState.Added;
            }

            if (dto == "Deleted") {
                return MflHistoryChangeLogState.Deleted;
            }

            return MflHistoryChangeLogState.Modified;
        }
        #endregion

        /// <summary>
        /// Derives two flags from link counts. For example, 0 existing links and 2 neglected links
        /// give NoDeviceExists true and ErroneusDocuments true; 3 existing and 0 neglected give
        /// both flags false.
        /// </summary>
        private static DeviceWithNeglectedDocumentInformation MapToDeviceWithNeglectedDocumentInformation(this DeviceWithNeglectedDocumentInformationDto dto) {
            var item = new DeviceWithNeglectedDocumentInformation {
                NoDeviceExists = dto.NumberOfExistingDeviceDocumentLinks == 0,
                ErroneusDocuments = dto.NumberOfNeglectedDeviceDocumentLinks != 0
            };

            if (dto.ComposedDevice != null) {
                item.AttachComposedDeviceProperties(dto.ComposedDevice);
            }

            return item;
        }

        #region PartsListItem

        /// <summary>
        /// Copies the imported order-list columns and converts the nullable status enums.
        /// UniversalApprovalId becomes text wrapped in angle brackets, for example 42 becomes
        /// "&lt;42&gt;", or an empty string when there is none.
        /// </summary>
        private static PartsListItem MapToPartsListItem(this OrderListItemDto dto) {
            var item = new PartsListItem {
                ImportArticleNumber = dto.ImportArticleNumber,
                ImportArticleType = dto.ImportArticleType,
                ImportDescription = dto.ImportDescription,
                ImportManufacturerName = dto.ImportManufacturerName,
                ImportLanvoliaId = dto.ImportLanvoliaId,
                ImportPosition = dto.ImportPosition,
                ImportStandard = dto.ImportStandard,
                ImportDenomination = dto.ImportDenomination,
                Neutralisation = dto.Neutralisation.MapCadDeviceNeutralisation(),
                ImportReplacementOrWearingPart = dto.ImportReplacementOrWearingPart,
                DeviceTagPlant = dto.DeviceTagPlant,
                DeviceTagLocation = dto.DeviceTagLocation,
                DeviceTagMainPart = dto.DeviceTagMainPart,
                DeviceTagSubPart = dto.DeviceTagSubPart,
                DeviceTagFull = dto.DeviceTagFull,
                ImportPartNumberOfSupplier = dto.ImportPartNumberOfSupplier,
                ImportUnitOfQuantity = dto.ImportUnitOfQuantity,
                ImportUnitOfQuantityValue = dto.ImportUnitOfQuantityValue,
                ImportIdentNumber = dto.ImportIdentNumber,
                ImportDeviceClassification = dto.ImportDeviceClassification,
                ConsolidatedArticleNumber = dto.ConsolidatedArticleNumber,
                ConsolidatedManufacturerName = dto.ConsolidatedManufacturerName,
                DeviceStatusAtOrderDate = dto.DeviceStatusAtOrderDate.MapDeviceStatusAtOrderDate(),
                PartsListItemImportStatus = dto.PartsListItemImportStatus.MapPartsListItemImportStatus(),
                PartsListItemCheckStatus = dto.PartsListItemCheckStatus.MapPartsListItemCheckStatus(),
                KindOfApproval = dto.KindOfApproval.MapKindOfApproval(),
                UniversalApprovalId = dto.UniversalApprovalId.HasValue ? "<" + dto.UniversalApprovalId + ">" : string.Empty,
                TotalDeviceCount = dto.TotalDeviceCount
            };

            // Device fields are attached first and DeviceId is set afterwards, so the item always
            // carries the id of the device it was resolved to.
            if (dto.ComposedDevice != null) {
                item.AttachComposedDeviceProperties(dto.ComposedDevice);
                item.DeviceId = dto.ComposedDevice.Device.Id;
            }

            return item;
        }

        /// <summary>
        /// Like the order-list mapping, but it also keeps the source row id as
        /// OriginalPartsListItemId and carries counts, the parts list id and the multiplier.
        /// </summary>
        private static PartsListItem MapToPartsListItem(this PartsListItemDto dto) {
            var item = new PartsListItem {
                DeviceCount = dto.DeviceCount,
                DeviceId = dto.DeviceId,
                ImportArticleNumber = dto.ImportArticleNumber,
                ImportArticleType = dto.ImportArticleType,
                ImportDescription = dto.ImportDescription,
                ImportDeviceCount = dto.ImportDeviceCount,
                ImportManufacturerName = dto.ImportManufacturerName,
                ImportLanvoliaId = dto.ImportLanvoliaId,
                ImportPosition = dto.ImportPosition,
                ImportStandard = dto.ImportStandard,
                ImportDenomination = dto.ImportDenomination,
                IsNeutral = dto.IsNeutral,
                Neutralisation = dto.Neutralisation.MapCadDeviceNeutralisation(),
                OriginalPartsListItemId = dto.Id,
                PartsListId = dto.PartsListId,
                ImportReplacementOrWearingPart = dto.ImportReplacementOrWearingPart,
                DeviceTagPlant = dto.DeviceTagPlant,
                DeviceTagLocation = dto.DeviceTagLocation,
                DeviceTagMainPart = dto.DeviceTagMainPart,
                DeviceTagSubPart = dto.DeviceTagSubPart,
                DeviceTagFull = dto.DeviceTagFull,
                ImportPartNumberOfSupplier = dto.ImportPartNumberOfSupplier,
                ImportUnitOfQuantity = dto.ImportUnitOfQuantity,
                ImportUnitOfQuantityValue = dto.ImportUnitOfQuantityValue,
                ImportIdentNumber = dto.ImportIdentNumber,
                ImportDeviceClassification = dto.ImportDeviceClassification,
                ImportAssemblyOrModule = dto.ImportAssemblyOrModule,
                ConsolidatedArticleNumber = dto.ConsolidatedArticleNumber,
                ConsolidatedManufacturerName = dto.ConsolidatedManufacturerName,
                DeviceStatusAtOrderDate = dto.DeviceStatusAtOrderDate.MapDeviceStatusAtOrderDate(),
                PartsListItemImportStatus = dto.PartsListItemImportStatus.MapPartsListItemImportStatus(),
                PartsListItemCheckStatus = dto.PartsListItemCheckStatus.MapPartsListItemCheckStatus(),
                KindOfApproval = dto.KindOfApproval.MapKindOfApproval(),
                UniversalApprovalId = dto.UniversalApprovalId.HasValue ? "<" + dto.UniversalApprovalId + ">" : string.Empty,
                TotalDeviceCount = dto.TotalDeviceCount,
                MultiplierForPartsLists = dto.MultiplierForPartsLists
            };

            // The DeviceId copied from the DTO above is replaced with the resolved device's id
            // whenever a ComposedDevice is present.
            if (dto.ComposedDevice != null) {
                item.AttachComposedDeviceProperties(dto.ComposedDevice);
                item.DeviceId = dto.ComposedDevice.Device.Id;
            }

            return item;
        }

        /// <summary>
        /// Null stays null; any other value is cast by its numeric value without a range check.
        /// </summary>
        private static PartsListItemCheckStatus? MapPartsListItemCheckStatus(this PartsListItemCheckStatusEnum? dto) {
            if (!dto.HasValue) {
                return null;
            }

            return (PartsListItemCheckStatus)dto.Value;
        }

        private static PartsListItemImportStatus? MapPartsListItemImportStatus(this PartsListItemImportStatusEnum? dto) {
            if (!dto.HasValue) {
                return null;
            }

            return (PartsListItemImportStatus)dto.Value;
        }

        private static KindOfApproval? MapKindOfApproval(this KindOfApprovalEnum? dto) {
            if (!dto.HasValue) {
                return null;
            }

            return (KindOfApproval)dto.Value;
        }
        #endregion

        #region ComposedDevice

        /// <summary>
        /// A null dto produces a blank ComposedDevice instead of null, because
        /// AttachComposedDeviceProperties returns early.
        /// </summary>
        private static ComposedDevice MapToComposedDevice(this ComposedDeviceDto dto) {
            var item = new ComposedDevice();
            item.AttachComposedDeviceProperties(dto);
            return item;
        }

        /// <summary>
        /// Copies the device's scalar fields, converts enums and multilanguage strings, and maps
        /// each sub-collection. A null sub-collection becomes an empty list, while a null CAE
        /// record stays null. dto.Device is dereferenced without a check, so it must be non-null
        /// whenever dto is.
        /// </summary>
        private static void AttachComposedDeviceProperties(this ComposedDevice item, ComposedDeviceDto dto) {
            if (dto == null) {
                return;
            }

            item.Id = dto.Device.Id;
            item.AdditionalManufacturerInformation = dto.Device.AdditionalManufacturerInformation;
            item.Denomination = (MultilanguageString)dto.Device.Denomination;
            item.ManufacturerId = dto.Device.ManufacturerId;
            item.ManufacturerName = dto.Device.ManufacturerName;
            item.ArticleNumber = dto.Device.ArticleNumber;
            item.ArticleType = dto.Device.ArticleType;
            item.CertificateCCC = dto.Device.CertificateCCC;
            item.CertificateCE = dto.Device.CertificateCE;
            item.CertificateCSA = dto.Device.CertificateCSA;
            item.CertificateUL = dto.Device.CertificateUL;
            item.DateCreated = dto.Device.DateCreated;
            item.DateUpdated = dto.Device.DateUpdated;
            item.Depth = dto.Device.Depth;
            item.DeviceClassId = dto.Device.DeviceClassId;
            item.DeviceClassName = dto.Device.DeviceClassName;
            item.DeviceTypeId = dto.Device.DeviceTypeId;
            item.DeviceTypeName = (MultilanguageString)dto.Device.DeviceTypeName;
            item.DeviceVersionMajor = dto.Device.DeviceVersionMajor;
            item.DeviceVersionRevision = dto.Device.DeviceVersionRevision;
            item.Diameter = dto.Device.Diameter;
            item.FirstTimeMaintainedAt = dto.Device.FirstTimeMaintainedAt;
            item.SecondTimeMaintainedAt = dto.Device.SecondTimeMaintainedAt;
            item.ThirdTimeMaintainedAt = dto.Device.ThirdTimeMaintainedAt;
            item.FourthTimeMaintainedAt = dto.Device.FourthTimeMaintainedAt;
            item.HasEplanDataPortalDocument = dto.Device.HasEplanDataPortalDocument;
            item.Height = dto.Device.Height;
            item.Width = dto.Device.Width;
            item.Length = dto.Device.Length;
            item.ListPriceInEuro = dto.Device.ListPriceInEuro;
            item.PackingUnit = dto.Device.PackingUnit;
            item.Note = dto.Device.Note;
            item.PerformanceLevel = dto.Device.PerformanceLevel;
            item.RepairTag = dto.Device.RepairTag;
            item.ServiceLife = dto.Device.ServiceLife;
            item.SparePartAvailability = dto.Device.SparePartAvailability;
            item.Standard = dto.Device.Standard;
            item.UserIdCreated = dto.Device.UserIdCreated;
            item.UserIdUpdated = dto.Device.UserIdUpdated;
            item.UserNameCreated = dto.Device.UserNameCreated;
            item.UserNameUpdated = dto.Device.UserNameUpdated;
            item.DeviceStatus = dto.Device.DeviceStatus.MapDeviceStatus();
            item.ManufacturerRanking = dto.Device.ManufacturerRanking.MapManufacturerRanking();
            // IsDeviceGroup is the only input that decides between DeviceGroup and Device;
            // MapDevice, by contrast, always uses Device.
            item.KindOfDevice = dto.Device.IsDeviceGroup ? KindOfDevice.DeviceGroup : KindOfDevice.Device;
            item.Description = dto.Device.Description.AsMultilanguageString();
            item.Remark = dto.Device.Remark.AsMultilanguageString();
            item.ManufacturerPermissionsForCurrentUser = dto.Device.ManufacturerPermissionsForCurrentUser.MapManufacturerPermissions().ToList();

            item.DeviceProperties = dto.DeviceProperties.MapDeviceProperties().ToList();
            item.DeviceCaeRuplan = dto.DeviceCaeRuplan.MapDeviceCaeRuplan();
            item.Nodes = dto.Nodes.MapToNodes().ToList();
            item.DocumentLinks = dto.DocumentLinks.MapDeviceDocumentLinks().ToList();
            item.Documents = dto.Documents.MapDeviceDocuments().ToList();
            item.NodeDeviceLinks = dto.NodeDeviceLinks.MapNodeDeviceLinks().ToList();
            // Each group item maps its nested device through MapToComposedDevice, so nested group
            // structures are converted recursively.
            item.DeviceGroupItems = dto.DeviceGroupItems.MapDeviceGroupItems().ToList();
            // The DTO's Comparables are stored in the entity's Compareables property, which is
            // spelled differently.
            item.Compareables = dto.Comparables.MapPredecessorOrSuccessors().ToList();
            item.Successors = dto.Successors.MapPredecessorOrSuccessors().ToList();

            // Runs last, after the properties and every other field have been assigned. It is
            // skipped when dto is null, because of the early return.
            item.EnsureDynamicProperties();
        }
        #endregion

        #region Enums

        /// <summary>
        /// Null stays null; other values are cast numerically, so values outside the target enum
        /// are passed through unchecked.
        /// </summary>
        private static DeviceStatusAtOrderDate? MapDeviceStatusAtOrderDate(this DeviceStatusAtOrderDateEnum? dto) {
            if (!dto.HasValue) {
                return null;
            }

            return (DeviceStatusAtOrderDate)dto.Value;
        }

        /// <summary>
        /// These enum mappers all rely on the DTO and entity enums sharing numeric values; a cast
        /// never fails on a mismatch.
        /// </summary>
        private static NodeStatus MapNodeStatus(this NodeStatusEnum dto) {
            return (NodeStatus)dto;
        }

        private static NodeType MapNodeType(this NodeTypeEnum dto) {
            return (NodeType)dto;
        }

        private static NodeDeviceLinkType MapNodeDeviceLinkType(this NodeDeviceLinkTypeEnum dto) {
            return (NodeDeviceLinkType)dto;
        }

        private static ManufacturerRanking MapManufacturerRanking(this ManufacturerRankingEnum dto) {
            return (ManufacturerRanking)dto;
        }

        private static CadDeviceNeutralisation MapCadDeviceNeutralisation(this CadDeviceNeutralisationEnum dto) {
            return (CadDeviceNeutralisation)dto;
        }
        #endregion

        /// <summary>
        /// Returns null for a null record, so consumers must allow a device without CAE data.
        /// </summary>
        private static DeviceCaeRuplan MapDeviceCaeRuplan(this DeviceCaeRuplanDto dto) {
            if (dto == null) {
                return null;
            }

            return new DeviceCaeRuplan {
                Id = dto.Id,
                Td1 = dto.Td1,
                Td2 = dto.Td2,
                Tg1 = dto.Tg1,
                Tg2 = dto.Tg2,
                Tg3 = dto.Tg3
            };
        }

        #region Permissions

        /// <summary>
        /// Permission values are cast one by one, lazily; callers in this file apply ToList to
        /// materialize them.
        /// </summary>
        private static IEnumerable<ManufacturerPermissionFunction> MapManufacturerPermissions(this IEnumerable<ManufacturerPermissionFunctionEnum> dto) {
            if (dto == null) {
                return new List<ManufacturerPermissionFunction>();
            }

            return dto.Select(x => (ManufacturerPermissionFunction)x);
        }

        /// <summary>
        /// A null permission list becomes an empty list, so mapped nodes and approvals never carry
        /// a null permission collection.
        /// </summary>
        private static IEnumerable<NodePermissionFunction> MapNodePermissions(this IEnumerable<NodePermissionFunctionEnum> dto) {
            if (dto == null) {
                return new List<NodePermissionFunction>();
            }

            return dto.Select(x => (NodePermissionFunction)x);
        }
        #endregion

        #region Documents

        /// <summary>
        /// Null gives an empty list; otherwise each link is mapped on enumeration.
        /// </summary>
        private static IEnumerable<DeviceDocumentLink> MapDeviceDocumentLinks(this IEnumerable<DeviceDocumentLinkDto> dto) {
            if (dto == null) {
                return new List<DeviceDocumentLink>();
            }

            return dto.Select(x => x.MapDeviceDocumentLink());
        }

        /// <summary>
        /// Copies only the link's ids; the document itself is mapped separately through
        /// MapDeviceDocuments.
        /// </summary>
        private static DeviceDocumentLink MapDeviceDocumentLink(this DeviceDocumentLinkDto dto) {
            return new DeviceDocumentLink {
                Id = dto.Id,
                DeviceId = dto.DeviceId,
                DeviceDocumentId = dto.DeviceDocumentId
            };
        }

        /// <summary>
        /// Null gives an empty list; otherwise each document is mapped lazily.
        /// </summary>
        private static IEnumerable<DeviceDocument> MapDeviceDocuments(this IEnumerable<DeviceDocumentDto> dto) {
            if (dto == null) {
                return new List<DeviceDocument>();
            }

            return dto.Select(x => x.MapDeviceDocument());
        }

        /// <summary>
        /// Copies the document's metadata, including the number of device links that reference it.
        /// </summary>
        private static DeviceDocument MapDeviceDocument(this DeviceDocumentDto dto) {
            var item = new DeviceDocument();
            item.Id = dto.Id;
            item.Description = dto.Description;
            item.DocumentName = dto.DocumentName;
            item.DocumentSize = (double)dto.DocumentSize;
            item.ManufacturerId = dto.ManufacturerId;
            item.MatchCode = dto.MatchCode;
            item.DocumentType = dto.DocumentType;
            item.IsUrl = dto.IsUrl;
            item.NumberOfDeviceDocumentLinks = dto.NumberOfDeviceDocumentLinks;
            return item;
        }
        #endregion

        /// <summary>
        /// NodeName and NodeNamePath start as new MultilanguageString instances so they are
        /// non-null; no name data is copied from the DTO here.
        /// </summary>
        private static NodeDeviceLink MapNodeDeviceLink(this NodeDeviceLinkDto dto) {
            return new NodeDeviceLink {
                Id = dto.Id,
                DeviceId = dto.DeviceId,
                NodeId = dto.NodeId,
                LinkType = dto.LinkType.MapNodeDeviceLinkType(),
                NodeName = new MultilanguageString(),
                NodeNamePath = new MultilanguageString()
            };
        }

        #region DeviceGroupItems

        /// <summary>
        /// Null gives an empty list; each group item is mapped when the result is enumerated.
        /// </summary>
        private static IEnumerable<DeviceGroupItem> MapDeviceGroupItems(this IEnumerable<DeviceGroupItemDto> dto) {
            if (dto == null) {
                return new List<DeviceGroupItem>();
            }

            return dto.Select(x => x.MapDeviceGroupItem());
        }

        /// <summary>
        /// A null nested Device becomes an empty ComposedDevice rather than null, through
        /// MapToComposedDevice.
        /// </summary>
        private static DeviceGroupItem MapDeviceGroupItem(this DeviceGroupItemDto dto) {
            return new DeviceGroupItem {
                Id = dto.Id,
                DeviceCount = dto.DeviceCount,
                Device = dto.Device.MapToComposedDevice(),
                DetachedArticleNumber = dto.DetachedArticleNumber,
                DetachedArticleType = dto.DetachedArticleType,
                DetachedDescription = dto.DetachedDescription.AsMultilanguageString(),
                DetachedDeviceClassName = dto.DetachedDeviceClassName,
                DetachedDeviceTypeId = dto.DetachedDeviceTypeId,
                DetachedDeviceTypeName = (MultilanguageString)dto.DetachedDeviceTypeName,
                DetachedManufacturerName = dto.DetachedManufacturerName,
                ReplacementOrWearingPart = dto.ReplacementOrWearingPart,
                DateCreated = dto.DateCreated,
                DateUpdated = dto.DateUpdated,
                UserNameCreated = dto.UserNameCreated,
                UserNameUpdated = dto.UserNameUpdated,
                UserIdCreated = dto.UserIdCreated,
                UserIdUpdated = dto.UserIdUpdated
            };
        }
        #endregion

        #region PredecessorOrSuccessor

        /// <summary>
        /// Comparable devices carry only an id and a device, so the interface flags of the
        /// resulting PredecessorOrSuccessor keep their defaults.
        /// </summary>
        private static IEnumerable<PredecessorOrSuccessor> MapPredecessorOrSuccessors(this IEnumerable<DeviceComparableDto> dto) {
            if (dto == null) {
                return new List<PredecessorOrSuccessor>();
            }

            return dto.Select(x => x.MapPredecessorOrSuccessor());
        }

        /// <summary>
        /// dto.Device must be non-null, because MapDevice reads its members directly.
        /// </summary>
        private static PredecessorOrSuccessor MapPredecessorOrSuccessor(this DeviceComparableDto dto) {
            return new PredecessorOrSuccessor {
                Id = dto.Id,
                Device = dto.Device.MapDevice()
            };
        }

        /// <summary>
        /// Substitution entries use the same target type as comparables but also carry the
        /// interface flags.
        /// </summary>
        private static IEnumerable<PredecessorOrSuccessor> MapPredecessorOrSuccessors(this IEnumerable<DeviceSubstitutionDto> dto) {
            if (dto == null) {
                return new List<PredecessorOrSuccessor>();
            }

            return dto.Select(x => x.MapPredecessorOrSuccessor());
        }

        /// <summary>
        /// Copies which of the electrical, mechanical, software-interface and user-interface flags
        /// apply to the substitution.
        /// </summary>
        private static PredecessorOrSuccessor MapPredecessorOrSuccessor(this DeviceSubstitutionDto dto) {
            return new PredecessorOrSuccessor {
                Id = dto.Id,
                Device = dto.Device.MapDevice(),
                IsElectrical = dto.IsElectrical,
                IsMechanical = dto.IsMechanical,
                IsSoftwareInterface = dto.IsSoftwareInterface,
                IsUserInterface = dto.IsUserInterface
            };
        }
        #endregion

        /// <summary>
        /// Builds a flat Device with the same scalar mapping as AttachComposedDeviceProperties but
        /// with no sub-collections. KindOfDevice is always Device, even for groups.
        /// </summary>
        private static Device MapDevice(this DeviceDto dto) {
            return new Device {
                Id = dto.Id,
                AdditionalManufacturerInformation = dto.AdditionalManufacturerInformation,
                Denomination = (MultilanguageString)dto.Denomination,
                ManufacturerId = dto.ManufacturerId,
                ManufacturerName = dto.ManufacturerName,
                ArticleNumber = dto.ArticleNumber,
                ArticleType = dto.ArticleType,
                CertificateCCC = dto.CertificateCCC,
                CertificateCE = dto.CertificateCE,
                CertificateCSA = dto.CertificateCSA,
                CertificateUL = dto.CertificateUL,
                DateCreated = dto.DateCreated,
                DateUpdated = dto.DateUpdated,
                Depth = dto.Depth,
                DeviceClassId = dto.DeviceClassId,
                DeviceClassName = dto.DeviceClassName,
                DeviceTypeId = dto.DeviceTypeId,
                DeviceTypeName = (MultilanguageString)dto.DeviceTypeName,
                DeviceVersionMajor = dto.DeviceVersionMajor,
                DeviceVersionRevision = dto.DeviceVersionRevision,
                Diameter = dto.Diameter,
                FirstTimeMaintainedAt = dto.FirstTimeMaintainedAt,
                SecondTimeMaintainedAt = dto.SecondTimeMaintainedAt,
                ThirdTimeMaintainedAt = dto.ThirdTimeMaintainedAt,
                FourthTimeMaintainedAt = dto.FourthTimeMaintainedAt,
                HasEplanDataPortalDocument = dto.HasEplanDataPortalDocument,
                Height = dto.Height,
                Width = dto.Width,
                Length = dto.Length,
                ListPriceInEuro = dto.ListPriceInEuro,
                PackingUnit = dto.PackingUnit,
                Note = dto.Note,
                PerformanceLevel = dto.PerformanceLevel,
                RepairTag = dto.RepairTag,
                ServiceLife = dto.ServiceLife,
                SparePartAvailability = dto.SparePartAvailability,
                Standard = dto.Standard,
                UserIdCreated = dto.UserIdCreated,
                UserIdUpdated = dto.UserIdUpdated,
                UserNameCreated = dto.UserNameCreated,
                UserNameUpdated = dto.UserNameUpdated,
                DeviceStatus = dto.DeviceStatus.MapDeviceStatus(),
                ManufacturerRanking = dto.ManufacturerRanking.MapManufacturerRanking(),
                KindOfDevice = KindOfDevice.Device,
                Description = dto.Description.AsMultilanguageString(),
                Remark = dto.Remark.AsMultilanguageString(),
                ManufacturerPermissionsForCurrentUser = dto.ManufacturerPermissionsForCurrentUser.MapManufacturerPermissions().ToList()
            };
        }

        /// <summary>
        /// The manufacturer's ranking is converted by numeric cast, and a null permission list
        /// becomes an empty list.
        /// </summary>
        private static Manufacturer MapToManufacturer(this ManufacturerDto dto) {
            return new Manufacturer {
                Id = dto.Id,
                ManufacturerName = dto.ManufacturerName,
                ManufacturerPermissionsForCurrentUser = dto.ManufacturerPermissionsForCurrentUser.MapManufacturerPermissions().ToList(),
                ManufacturerRanking = dto.ManufacturerRanking.MapManufacturerRanking()
            };
        }

        #region DeviceProperties

        /// <summary>
        /// Null gives an empty list; otherwise each property is mapped lazily.
        /// </summary>
        private static IEnumerable<DeviceProperty> MapDeviceProperties(this IEnumerable<DevicePropertyDto> dto) {
            if (dto == null) {
                return new List<DeviceProperty>();
            }

            return dto.Select(x => x.MapDeviceProperty());
        }

        /// <summary>
        /// A null element becomes a blank DeviceProperty rather than null, so consumers never find
        /// null entries in the list.
        /// </summary>
        private static DeviceProperty MapDeviceProperty(this DevicePropertyDto dto) {
            if (dto == null) {
                return new DeviceProperty();
            }

            return new DeviceProperty {
                Id = dto.Id,
                PropertyDefinitionId = dto.PropertyDefinitionId,
                PropertyValue = dto.PropertyValue
            };
        }
        #endregion
        #endregion
    }
}
