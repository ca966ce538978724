/*
 * Pairs server file information with an exception. Both are set in the constructor, the private
 * setters keep them from changing outside the class, and nothing rejects null.
 */
using System;

namespace Lanvolia.WcfClient.Common.Entities.FileInformations
{
    public class FileUpdateResult
    {
        public FileUpdateResult(ServerFileInformation serverFileInformation, Exception exception)
        {
            ServerFileInformation = serverFileInformation;
            Exception = exception;
        }


        public Exception Exception { get; private set; }
        public ServerFileInformation ServerFileInformation { get; private set; }
    }
}
