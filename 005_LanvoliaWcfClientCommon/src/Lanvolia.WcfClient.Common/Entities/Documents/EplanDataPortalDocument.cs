/*
 * Adds no members, so it differs from Document only by its type.
 */
namespace Lanvolia.WcfClient.Common.Entities.Documents
{
    public class EplanDataPortalDocument : Document
    {
    }
}
