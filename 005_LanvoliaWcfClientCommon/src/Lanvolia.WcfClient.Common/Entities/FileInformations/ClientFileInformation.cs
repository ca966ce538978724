/*
 * Adds no members to FileInformation; only the type distinguishes it.
 */
namespace Lanvolia.WcfClient.Common.Entities.FileInformations
{
    public class ClientFileInformation : FileInformation
    {
    }
}
