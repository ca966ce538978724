/*
 * Declares user-group management: saving and deleting groups, loading users and groups together,
 * removing a user from a parent, and adding users to a node.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Response;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IGroupServiceAccess : IServiceAccess
    {
        void DeleteUserGroup(GroupDto groupDto);
        MembersInGroupResponseDto GetUsersAndGroups();
        void RemoveUserFromGroup(int userId, int parentId);
        GroupDto SaveUserGroup(GroupDto groupDto);
        /// <summary>
        /// The returned list can differ from userIds, so callers should read it instead of assuming
        /// every id was added.
        /// </summary>
        IList<UserDto> TryAddUsersToGroupAndReturnSuccessfullyAddedUsers(int nodeId, List<int> userIds);
    }
}
