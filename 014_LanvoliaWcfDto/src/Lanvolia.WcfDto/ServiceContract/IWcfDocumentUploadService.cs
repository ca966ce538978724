/*
 * Declares a WCF contract for moving document data in pieces. Uploads use StartUpload with a
 * desired byte size, UploadChunk packages and CommitUpload. Downloads use StartDownload with a
 * document data Guid, DownloadChunk packages and VerifyDownload, which returns a bool.
 */
using Lanvolia.WcfDto.Attributes;
using Lanvolia.WcfDto.Dtos;
using System.ServiceModel;

namespace Lanvolia.WcfDto.ServiceContract
{
	/// <summary>
	/// Handles everything for UploadAndDownload of documents.
	/// </summary>
	[StandardFaults]
	[ServiceContract]
	public interface IWcfDocumentUploadService : IContract
	{
		[OperationContract]
		StartedUploadDto StartUpload(long desiredSizeInBytes);

		[OperationContract]
		void UploadChunk(UploadChunkPackageDto uploadChunkPackage);

		[OperationContract]
		void CommitUpload(UploadCommitDto uploadCommit);

		[OperationContract]
		StartedDocumentDownloadDto StartDownload(System.Guid documentDataId);

		[OperationContract]
		DownloadedDocumentChunkPackageDto DownloadChunk(DownloadDocumentChunkPackageDto downloadDocumentChunkPackage);

		[OperationContract]
		bool VerifyDownload(VerifyDocumentDownloadDto verifyDocumentDownload);
	}
}
