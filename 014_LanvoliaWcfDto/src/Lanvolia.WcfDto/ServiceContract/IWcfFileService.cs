/*
 * Exposes a WCF download contract that starts from a Guid token, fetches chunk packages through
 * request and response DTOs, and ends with a bool verification result.
 */
using Lanvolia.WcfDto.Attributes;
using Lanvolia.WcfDto.Dtos;
using System.ServiceModel;

namespace Lanvolia.WcfDto.ServiceContract
{
	[StandardFaults]
	[ServiceContract]
	public interface IWcfFileService : IContract
	{
		[OperationContract]
		StartedFileDownloadDto StartDownload(System.Guid token);

		[OperationContract]
		DownloadedFileChunkPackageDto DownloadChunk(DownloadFileChunkPackageDto downloadFileChunkPackage);

		[OperationContract]
		bool VerifyDownload(VerifyFileDownloadDto verifyFileDownload);
	}
}
