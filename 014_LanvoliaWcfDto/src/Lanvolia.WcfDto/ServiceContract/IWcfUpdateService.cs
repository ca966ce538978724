using System.Collections.Generic;
using System.ServiceModel.Description;
using System.ServiceModel;
using Lanvolia.WcfDto;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Attributes;

namespace Lanvolia.WcfDto.ServiceContract
{
	/// <summary>
	/// WCF service for client updates: clients send information about their files for update
	/// information and fetch file contents by name as bytes.
	/// </summary>
	[ServiceContract]
	[StandardFaults]
	public interface IWcfUpdateService : IContract
	{
		/// <summary>
		/// Gets a file with given name.
		/// </summary>
		[OperationContract]
		byte[] GetFileContent( string fileName );

		/// <summary>
		/// Gets Update info for all specified files on client.
		/// </summary>
		[OperationContract]
		IList<ServerFileInformationDto> GetUpdateInformation( IList<ClientFileInformationDto> clientFileInformationDto );
	}
}
