/*
 * Registers the AutoMapper maps for tasks, tokens, update file information and users, and provides
 * the member-copy helpers for parts-list and order-list items. Each Register method adds maps to
 * the configuration expression it is given. Some maps resolve nested objects through the static
 * Mapper inside ConstructUsing or AfterMap lambdas. Those lambdas run at mapping time, so the
 * static Mapper must hold this same configuration by then. A ForAllMaps hook adds a post-mapping
 * step for destinations that carry dynamic properties.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Lanvolia.Common.Interfaces;
using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.FileInformations;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Entities.Token;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Entities.Userrights;
using Lanvolia.WcfClient.Common.Helpers;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfClient.Business.Mapping
{
    public static partial class MappingConfig
    {
        private static void RegisterTaskMapping(IMapperConfigurationExpression cfg)
        {
            // Enums and TaskDevice map both ways, request objects map only from client to DTO, and
            // task DTOs map only from DTO to client.
            CreateMapAndReverseMap<Common.Enums.TaskType, TaskTypeEnum>(cfg);
            CreateMapAndReverseMap<Common.Enums.TaskStatus, TaskStatusEnum>(cfg);
            CreateMapAndReverseMap<TaskDevice, TaskDeviceDto>(cfg);

            cfg.CreateMap<TaskCommentDto, TaskComment>();

            cfg.CreateMap<TaskFilterRequest, TaskFilterRequestDto>();
            cfg.CreateMap<DefaultTaskFilterRequest, DefaultTaskFilterRequestDto>();
            cfg.CreateMap<NodeTaskFilterRequest, NodeTaskFilterRequestDto>();
            cfg.CreateMap<CreateMflTaskRequest, CreateMflTaskRequestDto>();
            cfg.CreateMap<CreateInquiryTaskRequest, CreateInquiryTaskRequestDto>();
            cfg.CreateMap<CreateProjectTaskRequest, CreateProjectTaskRequestDto>();
            cfg.CreateMap<CreateManufacturerTaskRequest, CreateRequestManufacturerTaskRequestDto>();
            cfg.CreateMap<CreateDeviceTaskRequest, CreateDeviceTaskRequestDto>();
            cfg.CreateMap<CreateNewDeviceTaskRequest, CreateRequestDeviceTaskRequestDto>();
            cfg.CreateMap<CreateTokenTaskRequest, CreateTokenTaskRequestDto>();
            cfg.CreateMap<CreateNodePermissionTaskRequest, CreateNodePermissionTaskRequestDto>();
            cfg.CreateMap<UpdateTaskRequest, UpdateTaskRequestDto>();
            // UpdateTaskRequest has two destination DTOs, so the caller chooses the target by the
            // destination type it asks for.
            cfg.CreateMap<UpdateTaskRequest, UpdateProjectTaskRequestDto>();

            cfg.CreateMap<RequestDeviceTaskDto, RequestDeviceTask>();
            cfg.CreateMap<QsCheckTaskDto, QSCheckTask>();
            cfg.CreateMap<RequestManufacturerTaskDto, RequestManufacturerTask>();
            cfg.CreateMap<DeviceTaskDto, DeviceTask>();
            cfg.CreateMap<InquiryTaskDto, InquiryTask>();
            cfg.CreateMap<TokenTaskDto, TokenTask>();
            cfg.CreateMap<PartsListNotificationTaskDto, PartsListNotificationTask>();
            cfg.CreateMap<AddDeviceToMflTaskDto, AddDeviceToMflTask>();
            cfg.CreateMap<AddDeviceToProjectTaskDto, AddDeviceToProjectTask>();
            cfg.CreateMap<RequestNodePermissionTaskDto, RequestNodePermissionTask>();

            cfg.CreateMap<TaskRecipientDto, TaskRecipient>();

            // This map is what the ConstructUsing on the next map calls, so removing it breaks
            // RelatedInquiryTaskDto mapping.
            cfg.CreateMap<InquiryTaskDto, RelatedInquiryTask>();
            // The destination is built from the nested InquiryTask alone, by way of the
            // InquiryTaskDto map above, rather than from the wrapper DTO.
            cfg.CreateMap<RelatedInquiryTaskDto, RelatedInquiryTask>()
                  .ConstructUsing(s => Mapper.Map<InquiryTaskDto, RelatedInquiryTask>((s as RelatedInquiryTaskDto).InquiryTask));

            // Include lets a map requested as TaskDto to Task pick the derived map that matches
            // the runtime DTO type. Recipients are mapped separately as a list after the member
            // copy. ToList is called on Recipients, so it must not be null.
            cfg.CreateMap<TaskDto, Task>()
                .AfterMap((dto, task) =>
                          task.Recipients = Mapper.Map<List<TaskRecipientDto>, List<TaskRecipient>>((dto as TaskDto).Recipients.ToList()))
                .Include<RequestDeviceTaskDto, RequestDeviceTask>()
                .Include<QsCheckTaskDto, QSCheckTask>()
                .Include<RequestManufacturerTaskDto, RequestManufacturerTask>()
                .Include<RequestNodePermissionTaskDto, RequestNodePermissionTask>()
                .Include<DeviceTaskDto, DeviceTask>().Include<InquiryTaskDto, InquiryTask>()
                .Include<TokenTaskDto, TokenTask>()
                .Include<PartsListNotificationTaskDto, PartsListNotificationTask>()
                .Include<AddDeviceToMflTaskDto, AddDeviceToMflTask>()
                .Include<AddDeviceToProjectTaskDto, AddDeviceToProjectTask>();
        }

        private static void RegisterTokenMapping(IMapperConfigurationExpression cfg)
        {
            // Tokens and their access log entries round-trip, so the same entity type can be sent
            // to and read from the service.
            CreateMapAndReverseMap<Token, TokenDto>(cfg);
            CreateMapAndReverseMap<TokenAccessLog, TokenAccessLogDto>(cfg);
        }

        private static void RegisterUpdateMapping(IMapperConfigurationExpression cfg)
        {
            // Server file information only comes in, and client file information only goes out.
            cfg.CreateMap<ServerFileInformationDto, ServerFileInformation>();
            cfg.CreateMap<ClientFileInformation, ClientFileInformationDto>();
        }

        private static void RegisterUserAndContactDataMapping(IMapperConfigurationExpression cfg)
        {
            CreateMapAndReverseMap<User, UserDto>(cfg);
            CreateMapAndReverseMap<UserWithContactData, UserWithContactDataDto>(cfg);
            CreateMapAndReverseMap<UserGroup, GroupDto>(cfg);
            
            // The type arguments are in DTO-then-client order here; this is harmless because the
            // helper registers both directions.
            CreateMapAndReverseMap<SessionDetailsDto, SessionDetails>(cfg);
            CreateMapAndReverseMap<FullUserInformationDto, FullUserInformation>(cfg);
            CreateMapAndReverseMap<UserAttribute, UserAttributeDto>(cfg);
            CreateMapAndReverseMap<ContactData, ContactDataDto>(cfg);

            // A logged-in CurrentUser maps one way to the login response DTO.
            cfg.CreateMap<CurrentUser, LoginResponseDto>();
            cfg.CreateMap<ClientDebugInformationDto, ClientDebugInformation>();
            // The nested User is flattened onto the destination, and FullName is built by the
            // formatter from user name, last name and first name. The AfterMap sets IsOnline to
            // true, so online and offline DTOs end up as one type told apart only by this flag.
            cfg.CreateMap<OnlineUserDto, OnlineOrOfflineUser>()
                .ForMember(d => d.UserName, (a) => a.MapFrom(s => s.User.UserName))
                .ForMember(d => d.Id, (a) => a.MapFrom(s => s.User.Id))
                .ForMember(d => d.CompanyName, (a) => a.MapFrom(s => s.User.CompanyName))
                .ForMember(d => d.FullName, (a) => a.MapFrom(s => UserDisplayTextFormatter.FormatUserName(s.User.UserName, s.User.LastName, s.User.FirstName)))
                .AfterMap((s, d) => d.IsOnline = true);
            // This is the same flattening as for online users, but the AfterMap sets IsOnline to
            // false.
            cfg.CreateMap<OfflineUserDto, OnlineOrOfflineUser>()
                .ForMember(d => d.UserName, (a) => a.MapFrom(s => s.User.UserName))
                .ForMember(d => d.Id, (a) => a.MapFrom(s => s.User.Id))
                .ForMember(d => d.CompanyName, (a) => a.MapFrom(s => s.User.CompanyName))
                .ForMember(d => d.FullName, (a) => a.MapFrom(s => UserDisplayTextFormatter.FormatUserName(s.User.UserName, s.User.LastName, s.User.FirstName)))
                .AfterMap((s, d) => d.IsOnline = false);

            // The ConstructUsing below uses this map to build a ManufacturerManager from the
            // nested user.
            cfg.CreateMap<UserDto, ManufacturerManager>();
            // The destination starts as the mapped User, then gets manufacturer name, ranking and
            // formatted FullName. Finally the whole Manufacturer object is mapped through a
            // ManufacturerDto to Manufacturer map, which must exist in the configuration.
            cfg.CreateMap<ManufacturerManagerDto, ManufacturerManager>()
                .ConstructUsing(s => Mapper.Map<UserDto, ManufacturerManager>(s.User))
                .ForMember(s=>s.ManufacturerName, d=>d.MapFrom(a=>a.Manufacturer.ManufacturerName))
                .ForMember(s=>s.ManufacturerRanking, d=>d.MapFrom(a=>a.Manufacturer.ManufacturerRanking))
                .ForMember(d => d.FullName, (a) => a.MapFrom(s => UserDisplayTextFormatter.FormatUserName(s.User.UserName, s.User.LastName, s.User.FirstName)))
                .AfterMap((s,t)=>t.Manufacturer=Mapper.Map<ManufacturerDto,Manufacturer>(s.Manufacturer));
        }

        /// <summary>
        /// The generic names are only labels; the two calls register both directions, so argument
        /// order at call sites does not matter.
        /// </summary>
        private static void CreateMapAndReverseMap<TClient, TDto>(IMapperConfigurationExpression cfg)
        {
            cfg.CreateMap<TClient, TDto>();
            cfg.CreateMap<TDto, TClient>();
        }

        /// <summary>
        /// This copies into an existing item and does not create one.
        /// </summary>
        private static void MapPartsListItemDtoToPartsListItem(PartsListItemDto dto, PartsListItem partsListItem)
        {
            // The DTO Id is saved first because the overlay maps below may write the destination
            // Id.
            partsListItem.OriginalPartsListItemId = dto.Id;

            if (dto.ComposedDevice != null)
            {
                // ComposedDevice is mapped before Device, so Device values win on any member both
                // share.
                Mapper.Map(dto.ComposedDevice, partsListItem);
                if (dto.ComposedDevice.Device != null)
                {
                    Mapper.Map(dto.ComposedDevice.Device, partsListItem);
                }

            }
            else
            {
                // With no composed device the item has no device identity, so Id is cleared. For
                // example, a DTO with Id 7 and no ComposedDevice yields OriginalPartsListItemId 7
                // and Id null.
                partsListItem.Id = null;
            }
        }

        /// <summary>
        /// This follows the same steps as the plain PartsListItem helper, for the destination type
        /// that also carries parts list and node.
        /// </summary>
        private static void MapPartsListItemDtoToPartsListItemWithPartsListAndNode(PartsListItemDto dto, PartsListItemWithPartsListAndNode partsListItem)
        {
            partsListItem.OriginalPartsListItemId = dto.Id;

            if (dto.ComposedDevice != null)
            {
                Mapper.Map(dto.ComposedDevice, partsListItem);
                if (dto.ComposedDevice.Device != null)
                {
                    Mapper.Map(dto.ComposedDevice.Device, partsListItem);
                }

            }
            else
            {
                partsListItem.Id = null;
            }
        }
        
        /// <summary>
        /// Order-list items do not record an OriginalPartsListItemId; only the device overlays and
        /// the null Id rule apply.
        /// </summary>
        private static void MapOrderListItemDtoToPartsListItemWithPartsListAndNode(OrderListItemDto dto, PartsListItemWithPartsListAndNode partsListItem)
        {
            if (dto.ComposedDevice != null)
            {
                Mapper.Map(dto.ComposedDevice, partsListItem);
                if (dto.ComposedDevice.Device != null)
                {
                    Mapper.Map(dto.ComposedDevice.Device, partsListItem);
                }

            }
            else
            {
                partsListItem.Id = null;
            }
        }

        /// <summary>
        /// This is the same device overlay as the previous helper, with a plain PartsListItem as
        /// the target.
        /// </summary>
        private static void MapOrderListItemDtoToPartsListItem(OrderListItemDto dto, PartsListItem partsListItem)
        {
            if (dto.ComposedDevice != null)
            {
                Mapper.Map(dto.ComposedDevice, partsListItem);
                if (dto.ComposedDevice.Device != null)
                {
                    Mapper.Map(dto.ComposedDevice.Device, partsListItem);
                }
            }
            else
            {
                partsListItem.Id = null;
            }
        }

        /// <summary>
        /// Ensures that each class that is the destination of a 
        /// map of classes that realizes <see cref="IHaveDynamicProperties"/> is instantiated directly after being mapped
        /// </summary>
        private static void RegisterEnsureForIHaveDynamicPropertiesClasses(IMapperConfigurationExpression cfg)
        {
            // The callback runs once per registered map while the configuration is built, so the
            // check costs nothing on each mapping call.
            cfg.ForAllMaps((map, mapping) =>
            {
                // The interface is looked up by full name on the destination type, and matching
                // maps get an AfterMap that calls EnsureDynamicProperties on the result.
                if (map.DestinationType.GetInterface(typeof(IHaveDynamicProperties).FullName) != null)
                {
                    mapping.AfterMap((from, to) =>
                    {
                        IHaveDynamicProperties dynamicTo = to as IHaveDynamicProperties;
                        dynamicTo.EnsureDynamicProperties();
                    });
                }
                else if (typeof(IEnumerable<IHaveDynamicProperties>).IsAssignableFrom(map.DestinationType))
                {
                    mapping.AfterMap((from, to) =>
                    {
                        // Iterating as non-generic IEnumerable avoids needing the concrete element
                        // type; every element is cast to the interface.
                        foreach (IHaveDynamicProperties item in (IEnumerable)to)
                        {
                            item.EnsureDynamicProperties();
                        }
                    });
                }
            });
        }
    }
}
