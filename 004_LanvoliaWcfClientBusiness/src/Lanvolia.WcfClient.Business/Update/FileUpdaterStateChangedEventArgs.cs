/*
 * Progress report raised before each file is processed. Processed is the 1-based position of that
 * file and NumberOfJobs the total, for example 2 and 5 for the second of five files.
 */
using System;
using Lanvolia.WcfClient.Common.Entities.FileInformations;

namespace Lanvolia.WcfClient.Business.Update
{
    public class FileUpdaterStateChangedEventArgs : EventArgs
    {
        public FileUpdaterStateChangedEventArgs(int processed, int numberOfJobs,
            ServerFileInformation serverFileInformation)
        {
            Processed = processed;
            NumberOfJobs = numberOfJobs;
            ServerFileInformation = serverFileInformation;
        }

        public int Processed { get; private set; }
        public int NumberOfJobs { get; private set; }
        public ServerFileInformation ServerFileInformation { get; set; }
    }
}
