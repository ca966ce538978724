/*
 * Adds no members to Document; only the type distinguishes it.
 */
namespace Lanvolia.WcfClient.Common.Entities.Documents
{
    public class UniversalApprovalDocument : Document
    {
    }
}
