/*
 * Adds no members to Document and defines no cloning methods of its own.
 */
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Entities.Documents
{
    public class PartsListManualDocument : Document
    {
    }
}
