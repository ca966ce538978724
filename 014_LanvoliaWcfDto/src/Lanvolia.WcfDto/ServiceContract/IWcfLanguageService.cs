using Lanvolia.WcfDto.Attributes;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Enums;
using System.Collections.Generic;
using System.ServiceModel;

namespace Lanvolia.WcfDto.ServiceContract
{
	[StandardFaults]
	[ServiceContract]
	public interface IWcfLanguageService : IContract
	{
		/// <summary>
		/// Returns a mapping of DeviceStatusTextEnum -> UserLanguage for each entry of DeviceStatusTextEnum 
		/// </summary>
		[OperationContract]
		IDictionary<DeviceStatusTextEnum, string> GetDeviceStatusTexts();

		/// <summary>
		/// The language list is not scoped to the current user.
		/// </summary>
		[OperationContract]
		IList<LanguageDto> GetLanguages();

		/// <summary>
		/// Use the returned DTO, because server changes do not reach the argument the client sent.
		/// </summary>
		[OperationContract]
		LanguageDto SaveLanguage(LanguageDto dto);
	}
}
