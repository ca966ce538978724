using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Lanvolia.Common.Interfaces;
using Lanvolia.WcfClient.Common.Entities;
using Lanvolia.WcfClient.Common.Entities.Assortment;
using Lanvolia.WcfClient.Common.Entities.AuditTrail;
using Lanvolia.WcfClient.Common.Entities.Certificates;
using Lanvolia.WcfClient.Common.Entities.Changes;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.DynamicMapping;
using Lanvolia.WcfClient.Common.Entities.FileInformations;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Common.Entities.QuickSizer;
using Lanvolia.WcfClient.Common.Entities.Synchronisation;
using Lanvolia.WcfClient.Common.Entities.TaskEvents;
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
        private static void RegisterTaskMapping()
        {
            CreateMapAndReverseMap<Common.Enums.TaskType, TaskTypeEnum>();
            CreateMapAndReverseMap<Common.Enums.TaskStatus, TaskStatusEnum>();
            CreateMapAndReverseMap<TaskDevice, TaskDeviceDto>();

            Mapper.CreateMap<TaskCommentDto, TaskComment>();

            Mapper.CreateMap<TaskFilterRequest, TaskFilterRequestDto>();
            Mapper.CreateMap<DefaultTaskFilterRequest, DefaultTaskFilterRequestDto>();
            Mapper.CreateMap<NodeTaskFilterRequest, NodeTaskFilterRequestDto>();
            Mapper.CreateMap<CreateMflTaskRequest, CreateMflTaskRequestDto>();
            Mapper.CreateMap<CreateInquiryTaskRequest, CreateInquiryTaskRequestDto>();
            Mapper.CreateMap<CreateProjectTaskRequest, CreateProjectTaskRequestDto>();
            Mapper.CreateMap<CreateManufacturerTaskRequest, CreateRequestManufacturerTaskRequestDto>();
            Mapper.CreateMap<CreateDeviceTaskRequest, CreateDeviceTaskRequestDto>();
            Mapper.CreateMap<CreateNewDeviceTaskRequest, CreateRequestDeviceTaskRequestDto>();
            Mapper.CreateMap<CreateTokenTaskRequest, CreateTokenTaskRequestDto>();
            Mapper.CreateMap<CreateNodePermissionTaskRequest, CreateNodePermissionTaskRequestDto>();
            Mapper.CreateMap<UpdateTaskRequest, UpdateTaskRequestDto>();
            Mapper.CreateMap<UpdateTaskRequest, UpdateProjectTaskRequestDto>();

            Mapper.CreateMap<RequestDeviceTaskDto, RequestDeviceTask>();
            Mapper.CreateMap<QsCheckTaskDto, QSCheckTask>();
            Mapper.CreateMap<RequestManufacturerTaskDto, RequestManufacturerTask>();
            Mapper.CreateMap<DeviceTaskDto, DeviceTask>();
            Mapper.CreateMap<InquiryTaskDto, InquiryTask>();
            Mapper.CreateMap<TokenTaskDto, TokenTask>();
            Mapper.CreateMap<PartsListNotificationTaskDto, PartsListNotificationTask>();
            Mapper.CreateMap<AddDeviceToMflTaskDto, AddDeviceToMflTask>();
            Mapper.CreateMap<AddDeviceToProjectTaskDto, AddDeviceToProjectTask>();
            Mapper.CreateMap<RequestNodePermissionTaskDto, RequestNodePermissionTask>();

            Mapper.CreateMap<TaskRecipientDto, TaskRecipient>();

            Mapper.CreateMap<InquiryTaskDto, RelatedInquiryTask>();
            Mapper.CreateMap<RelatedInquiryTaskDto, RelatedInquiryTask>()
                  .ConstructUsing(s => Mapper.Map<InquiryTaskDto, RelatedInquiryTask>((s as RelatedInquiryTaskDto).InquiryTask));

            Mapper.CreateMap<TaskDto, Task>()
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

        private static void RegisterTokenMapping()
        {
            CreateMapAndReverseMap<Token, TokenDto>();
            CreateMapAndReverseMap<TokenAccessLog, TokenAccessLogDto>();
        }

        private static void RegisterUpdateMapping()
        {
            Mapper.CreateMap<ServerFileInformationDto, ServerFileInformation>();
            Mapper.CreateMap<ClientFileInformation, ClientFileInformationDto>();
        }

        private static void RegisterUserAndContactDataMapping()
        {
            CreateMapAndReverseMap<User, UserDto>();
            CreateMapAndReverseMap<UserWithContactData, UserWithContactDataDto>();
            CreateMapAndReverseMap<UserGroup, GroupDto>();
            
            CreateMapAndReverseMap<SessionDetailsDto, SessionDetails>();
            CreateMapAndReverseMap<FullUserInformationDto, FullUserInformation>();
            CreateMapAndReverseMap<UserAttribute, UserAttributeDto>();
            CreateMapAndReverseMap<ContactData, ContactDataDto>();

            Mapper.CreateMap<CurrentUser, LoginResponseDto>();
            Mapper.CreateMap<ClientDebugInformationDto, ClientDebugInformation>();
            Mapper.CreateMap<OnlineUserDto, OnlineOrOfflineUser>()
                .ForMember(d => d.UserName, (a) => a.MapFrom(s => s.User.UserName))
                .ForMember(d => d.Id, (a) => a.MapFrom(s => s.User.Id))
                .ForMember(d => d.CompanyName, (a) => a.MapFrom(s => s.User.CompanyName))
                .ForMember(d => d.FullName, (a) => a.ResolveUsing(s => UserDisplayTextFormatter.FormatUserName(s.User.UserName, s.User.LastName, s.User.FirstName)))
                .AfterMap((s, d) => d.IsOnline = true);
            Mapper.CreateMap<OfflineUserDto, OnlineOrOfflineUser>()
                .ForMember(d => d.UserName, (a) => a.MapFrom(s => s.User.UserName))
                .ForMember(d => d.Id, (a) => a.MapFrom(s => s.User.Id))
                .ForMember(d => d.CompanyName, (a) => a.MapFrom(s => s.User.CompanyName))
                .ForMember(d => d.FullName, (a) => a.ResolveUsing(s => UserDisplayTextFormatter.FormatUserName(s.User.UserName, s.User.LastName, s.User.FirstName)))
                .AfterMap((s, d) => d.IsOnline = false);

            Mapper.CreateMap<UserDto, ManufacturerManager>();
            Mapper.CreateMap<ManufacturerManagerDto, ManufacturerManager>()
                .ConstructUsing(s => Mapper.Map<UserDto, ManufacturerManager>(s.User))
                .ForMember(s=>s.ManufacturerName, d=>d.MapFrom(a=>a.Manufacturer.ManufacturerName))
                .ForMember(s=>s.ManufacturerRanking, d=>d.MapFrom(a=>a.Manufacturer.ManufacturerRanking))
                .ForMember(d => d.FullName, (a) => a.ResolveUsing(s => UserDisplayTextFormatter.FormatUserName(s.User.UserName, s.User.LastName, s.User.FirstName)))
                .AfterMap((s,t)=>t.Manufacturer=Mapper.Map<ManufacturerDto,Manufacturer>(s.Manufacturer));
        }

        private static void CreateMapAndReverseMap<TClient, TDto>()
        {
            Mapper.CreateMap<TClient, TDto>();
            Mapper.CreateMap<TDto, TClient>();
        }

        private static void MapPartsListItemDtoToPartsListItem(PartsListItemDto dto, PartsListItem partsListItem)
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
        private static void RegisterEnsureForIHaveDynamicPropertiesClasses()
        {
            var allMaps = Mapper.GetAllTypeMaps();

            foreach (var map in allMaps)
            {
                if (map.DestinationType.GetInterface(typeof(IHaveDynamicProperties).FullName) != null)
                {
                    map.AddAfterMapAction((from, to) =>
                    {
                        IHaveDynamicProperties dynamicTo = to as IHaveDynamicProperties;
                        dynamicTo.EnsureDynamicProperties();
                    });
                }
                else if (typeof(IEnumerable<IHaveDynamicProperties>).IsAssignableFrom(map.DestinationType))
                {
                    map.AddAfterMapAction((from, to) =>
                    {
                        foreach (IHaveDynamicProperties item in (IEnumerable)to)
                        {
                            item.EnsureDynamicProperties();
                        }
                    });
                }
            }
        }
    }
}
