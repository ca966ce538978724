/*
 * Event data for a finished file update that carries its per-file results, set once in the
 * constructor and read-only afterward.
 */
using System;
using System.Collections.Generic;

using Lanvolia.WcfClient.Common.Entities.FileInformations;

namespace Lanvolia.WcfClient.Business.Update
{
    public class FileUpdaterFinishedEventArgs : EventArgs
    {
        public FileUpdaterFinishedEventArgs(IEnumerable<FileUpdateResult> fileUpdateResults)
        {
            this.FileUpdateResults = fileUpdateResults;
        }

        public IEnumerable<FileUpdateResult> FileUpdateResults { get; private set; }
    }
}
