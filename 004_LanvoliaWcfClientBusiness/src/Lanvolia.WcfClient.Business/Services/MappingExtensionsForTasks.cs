/*
 * Converts WCF task DTOs into the client's task entities. MapToTask picks a mapper by the DTO's
 * runtime type. Each mapper first sets the fields specific to its subtype in an object
 * initializer, then calls AttachTaskProperties to copy the fields every task shares. Small helpers
 * map nested devices, company data, users, recipients and comments. Enums are converted by numeric
 * cast, so the DTO and entity enums must keep matching underlying values. Collection mappers turn
 * a null input into an empty list; otherwise they return lazy Select sequences, so elements are
 * mapped only when enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.Common.Extensions;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Enums;
using CompanyData = Lanvolia.WcfClient.Common.Entities.Manufacturers.CompanyData;
using Task = Lanvolia.WcfClient.Common.Entities.Tasks.Task;
using User = Lanvolia.WcfClient.Common.Entities.Users.User;

namespace Lanvolia.WcfClient.Business.Services
{
    /// <summary>
    /// All members are extension methods, so callers write dto.MapToTask() and similar on the DTO
    /// itself.
    /// </summary>
    public static class MappingExtensionsForTasks
    {
        public static IEnumerable<Task> MapToTasks(this IEnumerable<TaskDto> dto)
        {
            // The Select is deferred, so any exception from MapToTask surfaces when the result is
            // enumerated, not here. Enumerating twice maps again and yields new entity instances
            // each time.
            if (dto == null) return new List<Task>();
            return dto.Select(t => t.MapToTask());
        }

        public static IEnumerable<TaskComment> MapToTaskComments(this IEnumerable<TaskCommentDto> dto)
        {
            // As with MapToTasks, null gives an empty list and non-null input is mapped lazily,
            // element by element.
            if (dto == null) return new List<TaskComment>();
            return dto.Select(t => t.MapToTaskComment());
        }

        public static TaskComment MapToTaskComment(this TaskCommentDto dto)
        {
            // UserCreated must be non-null, because MapToUser reads its fields without a null
            // check.
            return new TaskComment
            {
                Text = dto.Text,
                DateCreated = dto.DateCreated,
                TaskStatus = dto.TaskStatus.MapToTaskStatus(),
                IsCreatedAutomatically = dto.IsCreatedAutomatically,
                ProtocolEvent = dto.ProtocolEvent.MapToProtocolEvent(),
                UserCreated = dto.UserCreated.MapToUser()
            };
        }

        /// <summary>
        /// The checks run in order and `is` also matches derived types, so if one DTO type inherits
        /// from another, the first check that matches decides the mapper. A null dto fails every
        /// `is` test and ends at the ArgumentException, not a NullReferenceException. The same
        /// applies to a null element reached through MapToTasks.
        /// </summary>
        public static Task MapToTask(this TaskDto dto)
        {
            if (dto is DeviceTaskDto)
                return ((DeviceTaskDto) dto).MapToDeviceTask();
            if (dto is InquiryTaskDto)
                return ((InquiryTaskDto) dto).MapToInquiryTask();
            if (dto is QsCheckTaskDto)
                return ((QsCheckTaskDto) dto).MapToQSCheckTask();

            if (dto is AddDeviceToMflTaskDto)
                return ((AddDeviceToMflTaskDto) dto).MapToAddDeviceToMflTask();
            if (dto is AddDeviceToProjectTaskDto)
                return ((AddDeviceToProjectTaskDto) dto).MapToAddDeviceToProjectTask();
            if (dto is RequestDeviceTaskDto)
                return ((RequestDeviceTaskDto) dto).MapToRequestDeviceTask();
            if (dto is RequestManufacturerTaskDto)
                return ((RequestManufacturerTaskDto) dto).MapToRequestManufacturerTask();
            if (dto is TokenTaskDto)
                return ((TokenTaskDto) dto).MapToTokenTask();
            if (dto is RequestNodePermissionTaskDto)
                return ((RequestNodePermissionTaskDto) dto).MapToRequestNodePermissionTask();
            if (dto is PartsListNotificationTaskDto)
                return ((PartsListNotificationTaskDto) dto).MapToPartsListNotificationTask();
            // Reached for any TaskDto subtype without a branch above. Adding a new DTO subtype
            // therefore needs a new branch here.
            throw new ArgumentException();
        }

        public static DeviceTask MapToDeviceTask(this DeviceTaskDto dto)
        {
            // TaskDevice may come back null when the DTO carries no device.
            var entity = new DeviceTask
            {
                DeviceId = dto.DeviceId,
                TaskDevice = dto.TaskDevice.MapToTaskDevice()
            };

            entity.AttachTaskProperties(dto);
            return entity;
        }

        public static RelatedInquiryTask MapToRelatedInquiryTask(this RelatedInquiryTaskDto dto)
        {
            var entity = new RelatedInquiryTask
            {
                IsAllowedToQueryDetails = dto.IsAllowedToQueryDetails
            };
            entity.InquiredTaskId = dto.InquiryTask.InquiredTaskId;
            entity.AttachTaskProperties(dto.InquiryTask);
            return entity;
        }

        public static InquiryTask MapToInquiryTask(this InquiryTaskDto dto)
        {
            // The entity built here is a RelatedInquiryTask returned as InquiryTask. Its
            // IsAllowedToQueryDetails is not set, so it keeps the property's default.
            var entity = new RelatedInquiryTask();
            entity.InquiredTaskId = dto.InquiredTaskId;
            entity.AttachTaskProperties(dto);
            return entity;
        }

        public static QSCheckTask MapToQSCheckTask(this QsCheckTaskDto dto)
        {
            var entity = new QSCheckTask
            {
                DeviceId = dto.DeviceId,
                TaskDevice = dto.TaskDevice.MapToTaskDevice()
            };

            entity.AttachTaskProperties(dto);
            return entity;
        }

        public static RequestDeviceTask MapToRequestDeviceTask(this RequestDeviceTaskDto dto)
        {
            // The node name paths go through AsMultilanguageString, while the node ids are copied
            // unchanged.
            var entity = new RequestDeviceTask
            {
                DeviceId = dto.DeviceId,
                RequestedNodeId = dto.RequestedNodeId,
                RequestedNodeNamePath = dto.RequestedNodeNamePath.AsMultilanguageString(),
                TaskDevice = dto.TaskDevice.MapToTaskDevice()
            };

            entity.AttachTaskProperties(dto);
            return entity;
        }

        public static RequestManufacturerTask MapToRequestManufacturerTask(this RequestManufacturerTaskDto dto)
        {
            // CompanyData is null whenever the DTO's company data is null.
            var entity = new RequestManufacturerTask
            {
                ManufacturerName = dto.ManufacturerName,
                CompanyData = dto.CompanyData.MapCompanyData()
            };

            entity.AttachTaskProperties(dto);
            return entity;
        }

        public static AddDeviceToMflTask MapToAddDeviceToMflTask(this AddDeviceToMflTaskDto dto)
        {
            // Same field set as MapToAddDeviceToProjectTask below. A change to one mapping likely
            // needs the same change in the other.
            var entity = new AddDeviceToMflTask
            {
                DeviceId = dto.DeviceId,
                TaskDevice = dto.TaskDevice.MapToTaskDevice(),
                NodeId = dto.NodeId,
                NodeNamePath = dto.NodeNamePath.AsMultilanguageString(),
                RequestedNodeId = dto.RequestedNodeId,
                RequestedNodeNamePath = dto.RequestedNodeNamePath.AsMultilanguageString()
            };

            entity.AttachTaskProperties(dto);
            return entity;
        }

        public static AddDeviceToProjectTask MapToAddDeviceToProjectTask(this AddDeviceToProjectTaskDto dto)
        {
            var entity = new AddDeviceToProjectTask
            {
                DeviceId = dto.DeviceId,
                TaskDevice = dto.TaskDevice.MapToTaskDevice(),
                NodeId = dto.NodeId,
                NodeNamePath = dto.NodeNamePath.AsMultilanguageString(),
                RequestedNodeId = dto.RequestedNodeId,
                RequestedNodeNamePath = dto.RequestedNodeNamePath.AsMultilanguageString()
            };

            entity.AttachTaskProperties(dto);
            return entity;
        }

        public static TokenTask MapToTokenTask(this TokenTaskDto dto)
        {
            // Token id and value are copied verbatim; only the shared fields go through
            // conversion.
            var entity = new TokenTask
            {
                TokenId = dto.TokenId,
                TokenValue = dto.TokenValue
            };

            entity.AttachTaskProperties(dto);
            return entity;
        }

        public static PartsListNotificationTask MapToPartsListNotificationTask(this PartsListNotificationTaskDto dto)
        {
            var entity = new PartsListNotificationTask
            {
                PartsListId = dto.PartsListId
            };

            entity.AttachTaskProperties(dto);
            return entity;
        }

        public static RequestNodePermissionTask MapToRequestNodePermissionTask(
            this RequestNodePermissionTaskDto dto)
        {
            // Permission, Principal and EquipmentNumber are assigned directly without conversion,
            // so their entity and DTO types must be assignment-compatible.
            var entity = new RequestNodePermissionTask
            {
                EquipmentNumber = dto.EquipmentNumber,
                NodeId = dto.NodeId,
                NodeNamePath = dto.NodeNamePath.AsMultilanguageString(),
                RequestedNodeId = dto.RequestedNodeId,
                RequestedNodeNamePath = dto.RequestedNodeNamePath.AsMultilanguageString(),
                Permission = dto.Permission,
                Principal = dto.Principal,
                ProjectDescription = dto.ProjectDescription
            };

            entity.AttachTaskProperties(dto);
            return entity;
        }

        public static TaskDevice MapToTaskDevice(this TaskDeviceDto dto)
        {
            // A missing device maps to null rather than an empty TaskDevice, so consumers of
            // TaskDevice must handle null.
            if (dto == null) return null;

            return new TaskDevice
            {
                Id = dto.Id,
                DeviceStatus = dto.DeviceStatus.MapDeviceStatus(),
                ArticleNumber = dto.ArticleNumber,
                DeviceVersionMajor = dto.DeviceVersionMajor,
                DeviceVersionRevision = dto.DeviceVersionRevision,
                ManufacturerName = dto.ManufacturerName,
                ArticleType = dto.ArticleType,
                DeviceClassName = dto.DeviceClassName,
                DeviceTypeName = dto.DeviceTypeName.AsMultilanguageString(),
                Description = dto.Description.AsMultilanguageString(),
                AdditionalManufacturerInformation = dto.AdditionalManufacturerInformation
            };
        }

        /// <summary>
        /// With a null dto the entity keeps only the fields its caller already set.
        /// ProtocolEntryToAdd and TaskComments are reset for every task regardless of the DTO.
        /// Comments therefore always start as an empty list, and the protocol entry always starts
        /// as an empty string.
        /// </summary>
        private static void AttachTaskProperties(this Task item, TaskDto dto)
        {
            if (dto == null) return;
            item.Id = dto.Id;
            // ToList materializes the lazy mapping, so the entity holds a concrete list that does
            // not re-read the DTO's collection later.
            item.AllowedTaskFunctions = dto.AllowedTaskFunctions.MapAllowedTaskFunctions().ToList();
            item.ProtocolEntryToAdd = string.Empty;
            item.Comment = dto.Comment;
            item.DateCreated = dto.DateCreated;
            item.DateUpdated = dto.DateUpdated;
            // Each recipient's User must be non-null, since MapToTaskRecipient passes it to
            // MapToUser, which has no null check.
            item.Recipients = dto.Recipients.MapRecepients().ToList();
            item.RemindAt = dto.RemindAt;
            // SenderUser must be non-null for the same reason.
            item.SenderUser = dto.SenderUser.MapToUser();
            item.TaskComments = new List<TaskComment>();
            item.TaskStatus = dto.TaskStatus.MapToTaskStatus();
            item.TaskType = dto.TaskType.MapToTaskType();
            item.TaskCreationOrigin = dto.TaskCreationOrigin.MapToTaskCreationOrigin();
            item.IsUnread = dto.IsUnread;
        }

        private static IEnumerable<AllowedTaskFunction> MapAllowedTaskFunctions(
            this IEnumerable<AllowedTaskFunctionEnum> dto)
        {
            if (dto == null) return new List<AllowedTaskFunction>();
            // A plain cast does no validation. For example, an underlying value of 7 becomes
            // AllowedTaskFunction 7 even if the entity enum has no member with that value.
            return dto.Select(x => (AllowedTaskFunction) x);
        }

        private static IEnumerable<TaskRecipient> MapRecepients(this IEnumerable<TaskRecipientDto> dto)
        {
            if (dto == null) return new List<TaskRecipient>();
            // Lazy like MapToTasks. The ToList in AttachTaskProperties is what forces each
            // recipient to be mapped.
            return dto.Select(x => x.MapToTaskRecipient());
        }

        private static TaskRecipient MapToTaskRecipient(this TaskRecipientDto dto)
        {
            return new TaskRecipient
            {
                User = dto.User.MapToUser(),
                IsDefault = dto.IsDefault
            };
        }

        /// <summary>
        /// Unlike MapToTaskDevice and MapCompanyData, this has no null guard. A null dto throws a
        /// NullReferenceException while the initializer reads dto.Id.
        /// </summary>
        private static User MapToUser(this UserDto dto)
        {
            return new User
            {
                Id = dto.Id,
                CompanyName = dto.CompanyName,
                CompanyId = dto.CompanyId,
                IsDeactivated = dto.IsDeactivated,
                FirstName = dto.FirstName,
                LastName = dto.LastName,
                UserName = dto.UserName
            };
        }

        private static TaskCreationOrigin MapToTaskCreationOrigin(this TaskCreationOriginEnum dto)
        {
            // This and the three casts below map by underlying integer, not by member name.
            // Reordering or renumbering members in either enum silently changes the mapping.
            return (TaskCreationOrigin) dto;
        }

        private static TaskType MapToTaskType(this TaskTypeEnum dto)
        {
            return (TaskType) dto;
        }

        private static TaskStatus MapToTaskStatus(this TaskStatusEnum dto)
        {
            return (TaskStatus) dto;
        }

        private static ProtocolEvent MapToProtocolEvent(this ProtocolEventEnum dto)
        {
            return (ProtocolEvent) dto;
        }

        private static CompanyData MapCompanyData(this CompanyDataDto dto)
        {
            // Null maps to null, matching MapToTaskDevice, so a task without company data keeps
            // CompanyData null.
            if (dto == null) return null;

            return new CompanyData
            {
                Id = dto.Id,
                City = dto.City,
                CompanyName = dto.CompanyName,
                Country = dto.Country,
                EmailAddress = dto.EmailAddress,
                FaxNumber = dto.FaxNumber,
                PostalCode = dto.PostalCode,
                Street = dto.Street,
                TelephoneNumber = dto.TelephoneNumber,
                WebPage = dto.WebPage
            };
        }
    }
}
