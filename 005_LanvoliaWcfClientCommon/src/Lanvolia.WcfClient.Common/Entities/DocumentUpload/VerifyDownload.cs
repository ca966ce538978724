using Lanvolia.WcfClient.Common.Entities.FileInformations;

using System;

namespace Lanvolia.WcfClient.Common.Entities.DocumentUpload
{
    /// <summary>
    /// Represents the information the client sends the FileServer to indicate a it wants to verify a downloaded file was successfully transferred. *NOT NEEDED IN PROD*
    /// Tais DTO replaces <see cref="VerifyFileDownload"/>.
    /// </summary>
    public class VerifyDownload
    {
        /// <summary>
        /// Pairs the document id with the hash the client computed. The string is kept unchanged,
        /// and its format is not checked.
        /// </summary>
        public VerifyDownload(Guid documentDataId, string md5Hash)
        {
            DocumentDataId = documentDataId;
            Md5Hash = md5Hash;
        }

        public Guid DocumentDataId { get; }
        public string Md5Hash { get; }


    }
}
