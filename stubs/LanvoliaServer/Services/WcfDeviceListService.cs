// Stand-in of the Lanvolia server: IWcfDeviceListService over the in-memory Store; calls belong to the Session's user.
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.Faults;
using Lanvolia.WcfDto.ServiceContract;

namespace LanvoliaServer.Services
{
    public class WcfDeviceListService : IWcfDeviceListService
    {
        public DeviceListDto AddDeviceList(DeviceListDto dto)
        {
            UserDto user = Session.Current.User;
            dto.NodeName = WcfNodeService.Node(dto.NodeId).NodeName;
            dto.DateCreated = dto.DateUpdated = DateTime.Now;
            dto.UserIdCreated = dto.UserIdUpdated = user.Id.Value;
            dto.UserNameCreated = dto.UserNameUpdated = user.UserName;
            Store.Save(dto);

            // A new list holds the devices approved at its node at this moment.
            Store.SaveAll(new WcfDeviceService().GetDevicesForNode(dto.NodeId).Devices.Select(d => new DeviceListItem { DeviceListId = dto.Id.Value, DeviceId = d.Id.Value }));
            return dto;
        }

        public void DeleteDeviceList(DeviceListDto dto)
        {
            Store.Where<DeviceListItem>(("DeviceListId", dto.Id)).ForEach(Store.Delete);
            Store.Delete(dto);
        }

        public DeviceListResponseDto GetAllDeviceListItemsForDeviceList(int deviceListId)
        {
            var devices = Store.Where<DeviceListItem>(("DeviceListId", deviceListId)).Select(i => Store.Get<DeviceDto>(i.DeviceId)).Where(d => d != null);
            return new DeviceListResponseDto { Devices = devices.Select(WcfDeviceService.Composed).ToList(), UniversalApprovals = new List<UniversalApprovalDto>() };
        }

        public IList<DeviceListDto> GetDeviceListsForNode(int nodeId) => Store.Where<DeviceListDto>(("NodeId", nodeId)).Select(l => { l.NumberOfItems = Store.Where<DeviceListItem>(("DeviceListId", l.Id)).Count; return l; }).ToList();

        public DeviceListDto UpdateDeviceListName(int deviceListId, string deviceListName)
        {
            DeviceListDto list = Store.Get<DeviceListDto>(deviceListId) ?? throw new ArgumentException("Unknown device list " + deviceListId);
            list.DeviceListName = deviceListName;
            list.DateUpdated = DateTime.Now;
            list.UserIdUpdated = Session.Current.User.Id.Value;
            list.UserNameUpdated = Session.Current.User.UserName;
            return list;
        }

        public bool HasDeviceListsForNode(int nodeId) => Store.Where<DeviceListDto>(("NodeId", nodeId)).Any();
    }
}
