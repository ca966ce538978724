/*
 * Request to verify a download. The constructor stores the document data id as Token, together
 * with the MD5 hash computed for the downloaded data.
 */
using System;

namespace Lanvolia.WcfClient.Common.Entities.FileInformations
{
    public class VerifyFileDownload
    {
        public VerifyFileDownload(Guid documentDataId, string md5HashOfDownload)
        {
            Token = documentDataId;
            Md5Hash = md5HashOfDownload;
        }

        public Guid Token { get; set; }
        public string Md5Hash { get; set; }
    }
}
