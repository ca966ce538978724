using System.Collections.Generic;
using System.ServiceModel;
using Lanvolia.WcfDto.Attributes;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfDto.ServiceContract
{
	/// <summary>
	/// WCF Service für die Bearbeitung von UserAttibuten
	/// </summary>
	[ServiceContract]
	[StandardFaults]
	public interface IWcfUserAttributeService : IContract
	{
		/// <summary>
		/// Löscht das übergebene UserAttribute
		/// </summary>
		[OperationContract]
		void DeleteUserAttribute(UserAttributeDto dto);

		/// <summary>
		/// Ermittle alle UserAttribute einer Person
		/// </summary>
		/// <param name="userId"></param>
		[OperationContract]
		IList<UserAttributeDto> GetAllUserAttributesForUser(int userId);

		/// <summary>
		/// Speichert den übergebene UserAttribute auf den aktuell eingelogten User
		/// </summary>
		/// <param name="dto"></param>
		[OperationContract]
		UserAttributeDto SaveUserAttributeForLoggedInUser(UserAttributeDto dto);

		/// <summary>
		/// Speichert den übergebene UserAttribute auf einen bestimmten User
		/// </summary>
		/// <param name="dto"></param>
		/// <param name="userId"></param>
		[OperationContract]
		UserAttributeDto SaveUserAttributeForUser(UserAttributeDto dto, int userId);
	}
}
