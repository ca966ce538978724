/*
 * Adds an update state and an essential-for-application flag to the file information it inherits.
 */
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Entities.FileInformations
{
    public class ServerFileInformation : FileInformation
    {
        public UpdateState UpdateState { get; set; }
        public bool IsEssentialForApplication { get; set; }
    }
}
