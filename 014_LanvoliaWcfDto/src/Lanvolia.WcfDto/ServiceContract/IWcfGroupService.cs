/*
 * Exposes WCF operations for user groups and their members. Callers can save or delete a GroupDto,
 * list users and groups together in one response, and remove one user or add several users by id.
 */
using Lanvolia.WcfDto.Attributes;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Response;
using System.Collections.Generic;
using System.ServiceModel;

namespace Lanvolia.WcfDto.ServiceContract
{
	[StandardFaults]
	[ServiceContract]
	public interface IWcfGroupService : IContract
	{
		[OperationContract]
		void DeleteUserGroup(GroupDto dto);

		[OperationContract]
		MembersInGroupResponseDto GetUsersAndGroups();

		[OperationContract]
		void RemoveUserFromGroup(int groupId, int userId);

		[OperationContract]
		GroupDto SaveUserGroup(GroupDto dto);

		[OperationContract]
		IList<UserDto> TryAddUsersToGroupAndReturnSuccessfullyAddedUsers(int groupId, IList<int> userIds);
	}
}
