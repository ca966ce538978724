/*
 * Declares one upload taking a string-to-string function, an Action<int>, an Action<Guid,
 * FileInfo> and an int maxFileSize.
 */
using System;
using System.IO;

namespace Lanvolia.WcfClient.Business.Documents
{
    public interface IDocumentUploader
    {
        void UploadDocument(Func<string, string> selectFileFunc, Action<int> showFileTooBigAction, Action<Guid, FileInfo> afterUploadCommittedAction, int maxFileSize);
    }
}
