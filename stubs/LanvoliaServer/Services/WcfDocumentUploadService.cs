// Stand-in of the Lanvolia server: IWcfDocumentUploadService over the in-memory Store; calls belong to the Session's user.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.Faults;
using Lanvolia.WcfDto.ServiceContract;

namespace LanvoliaServer.Services
{
    public class WcfDocumentUploadService : IWcfDocumentUploadService
    {
        public StartedUploadDto StartUpload(long desiredSizeInBytes)
        {
            var id = Guid.NewGuid();
            Store.Uploads[id] = new MemoryStream();
            return new StartedUploadDto { UploadIdentifier = id, DesiredChunkSizeInBytes = ChunkSize };
        }

        public void UploadChunk(UploadChunkPackageDto uploadChunkPackage)
        {
            MemoryStream upload = Store.Uploads[uploadChunkPackage.UploadIdentifier];
            upload.Position = uploadChunkPackage.Offset;
            upload.Write(uploadChunkPackage.Buffer, 0, uploadChunkPackage.Buffer.Length);
        }

        public void CommitUpload(UploadCommitDto uploadCommit)
        {
            if (!string.Equals(Md5(Store.Uploads[uploadCommit.UploadIdentifier].ToArray()), uploadCommit.Md5Hash, StringComparison.OrdinalIgnoreCase))
            {
                Store.Uploads.Remove(uploadCommit.UploadIdentifier);
                throw new InvalidDataException("The uploaded data does not match its MD5 hash.");
            }
        }

        public StartedDocumentDownloadDto StartDownload(Guid documentDataId) => new StartedDocumentDownloadDto { DocumentDataId = documentDataId, TotalFileSizeInBytes = Content(documentDataId).Length };

        public DownloadedDocumentChunkPackageDto DownloadChunk(DownloadDocumentChunkPackageDto downloadDocumentChunkPackage)
        {
            byte[] chunk = Chunk(downloadDocumentChunkPackage.DocumentDataId, downloadDocumentChunkPackage.Offset, out bool more);
            return new DownloadedDocumentChunkPackageDto { DocumentDataId = downloadDocumentChunkPackage.DocumentDataId, Offset = downloadDocumentChunkPackage.Offset, Buffer = chunk, HasMoreChunksToDownload = more };
        }

        public bool VerifyDownload(VerifyDocumentDownloadDto verifyDocumentDownload) => string.Equals(Md5(Content(verifyDocumentDownload.DocumentDataId)), verifyDocumentDownload.Md5Hash, StringComparison.OrdinalIgnoreCase);

        public const int ChunkSize = 64 * 1024;

        internal static byte[] Content(Guid id) => Store.Contents.TryGetValue(id, out byte[] data) ? data : throw new FileNotFoundException("No document data " + id);

        internal static byte[] Chunk(Guid id, long offset, out bool more)
        {
            byte[] data = Content(id);
            byte[] chunk = data.Skip((int)offset).Take(ChunkSize).ToArray();
            more = offset + chunk.Length < data.Length;
            return chunk;
        }

        internal static string Md5(byte[] data) => string.Concat(MD5.Create().ComputeHash(data).Select(b => b.ToString("x2")));

        /// <summary>Saves an item (a document: with the data of its committed upload) as one of the owner's.</summary>
        internal static T AddTo<T>(string owner, int ownerId, T document) where T : BaseItemDto
        {
            document.Id = null;
            Store.Save(document);
            Store.Save(new ItemOwner { Id = document.Id, Owner = owner, OwnerId = ownerId });
            return document;
        }

        internal static List<T> Of<T>(string owner, int ownerId) where T : BaseItemDto
        {
            return Store.All<ItemOwner>().Where(o => o.Owner == owner && o.OwnerId == ownerId).Select(o => Store.Get<T>(o.Id)).Where(d => d != null).ToList();
        }

        internal static void RemoveFrom<T>(string owner, int ownerId) where T : DocumentDto
        {
            foreach (T document in Of<T>(owner, ownerId))
            {
                Delete(document);
            }
        }

        internal static void Delete(DocumentDto document)
        {
            Store.Delete<ItemOwner>(document.Id);
            Store.Delete(document);
        }

        /// <summary>Saves a changed document; its data is replaced only when asked to (by the committed upload it names).</summary>
        internal static T Update<T>(T document, bool overrideDocumentData) where T : DocumentDto
        {
            T old = Store.Get<T>(document.Id) ?? throw new ArgumentException("Unknown document " + document.Id);
            if (!overrideDocumentData)
            {
                document.DocumentDataId = old.DocumentDataId;
                document.DocumentSize = old.DocumentSize;
                document.UploadIdentifier = null;
            }

            return Store.Save(document);
        }
    }
}
