// Stand-in of the Lanvolia server: IWcfGroupService over the in-memory Store; calls belong to the Session's user.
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
    public class WcfGroupService : IWcfGroupService
    {
        public void DeleteUserGroup(GroupDto dto) => Store.Delete(dto);

        public MembersInGroupResponseDto GetUsersAndGroups() => new MembersInGroupResponseDto { Groups = Store.All<GroupDto>().ToList(), Users = Store.All<UserDto>().ToList() };

        public void RemoveUserFromGroup(int groupId, int userId) => Group(groupId).ChildrenUserIds.Remove(userId);

        public GroupDto SaveUserGroup(GroupDto dto)
        {
            dto.ChildrenUserIds = dto.ChildrenUserIds?.ToList() ?? new List<int>();
            dto.ChildrenGroupIds = dto.ChildrenGroupIds?.ToList() ?? new List<int>();
            Store.Save(dto);
            foreach (GroupDto parent in Store.All<GroupDto>())
            {
                parent.ChildrenGroupIds.Remove(dto.Id.Value);
                if (parent.Id == dto.ParentGroupId)
                {
                    parent.ChildrenGroupIds.Add(dto.Id.Value);
                }
            }

            return dto;
        }

        public IList<UserDto> TryAddUsersToGroupAndReturnSuccessfullyAddedUsers(int groupId, IList<int> userIds)
        {
            GroupDto group = Group(groupId);
            var added = userIds.Where(id => !group.ChildrenUserIds.Contains(id) && Store.Get<UserDto>(id) != null).ToList();
            added.ForEach(group.ChildrenUserIds.Add);
            return added.Select(id => Store.Get<UserDto>(id)).ToList();
        }

        private static GroupDto Group(int id)
        {
            GroupDto group = Store.Get<GroupDto>(id) ?? throw new ArgumentException("Unknown group " + id);
            group.ChildrenUserIds = group.ChildrenUserIds == null ? new List<int>() : group.ChildrenUserIds.ToList();
            return group;
        }
    }
}
