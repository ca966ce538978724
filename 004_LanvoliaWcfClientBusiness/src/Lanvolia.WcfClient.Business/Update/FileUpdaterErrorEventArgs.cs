/*
 * Carries the outcome of a failed update: the exception to report and the per-file results, which
 * are null when the restore or an event handler threw.
 */
using System;
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.FileInformations;

namespace Lanvolia.WcfClient.Business.Update
{
    public class FileUpdaterErrorEventArgs : EventArgs
    {
        public FileUpdaterErrorEventArgs(Exception exception, IEnumerable<FileUpdateResult> fileUpdateResults)
        {
            Exception = exception;
            FileUpdateResults = fileUpdateResults;
        }

        public Exception Exception { get; private set; }
        public IEnumerable<FileUpdateResult> FileUpdateResults { get; private set; }
    }
}
