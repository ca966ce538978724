/*
 * Passes group calls from the client data-access layer to an injected WCF group service contract,
 * with no logic of its own beyond the argument order for removing a user. Each method makes one
 * service call and returns its result as is, so exceptions and nulls from the service reach the
 * caller unchanged.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class GroupServiceAccess : IGroupServiceAccess
    {
        private readonly IWcfGroupService _groupService;

        public GroupServiceAccess(IWcfGroupService groupService)
        {
            _groupService = groupService;
        }

        public void DeleteUserGroup(GroupDto groupDto)
        {
            _groupService.DeleteUserGroup(groupDto);
        }

        public MembersInGroupResponseDto GetUsersAndGroups()
        {
            return _groupService.GetUsersAndGroups();
        }

        public void RemoveUserFromGroup(int userId, int parentId)
        {
            // The service takes the parent group id first and the user id second, the reverse of
            // this method's own parameters. Both are ints, so swapping them back would still
            // compile.
            _groupService.RemoveUserFromGroup(parentId, userId);
        }

        public GroupDto SaveUserGroup(GroupDto groupDto)
        {
            return _groupService.SaveUserGroup(groupDto);
        }

        public IList<UserDto> TryAddUsersToGroupAndReturnSuccessfullyAddedUsers(int nodeId, List<int> userIds)
        {
            return _groupService.TryAddUsersToGroupAndReturnSuccessfullyAddedUsers(nodeId, userIds);
        }
    }
}
