/*
 * Produces status-bar details for any entity by handing it to a matching type-specific formatter.
 * The formatters are injected once through the constructor. GetDetails picks the one whose ForType
 * the entity is an instance of and returns that formatter's details unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Common.Entities;

namespace Lanvolia.WcfClient.Common.StatusBarItemEntityFormatter
{
    public class GlobalEntityTypeFormatter : IGlobalEntityTypeFormatter
    {
        private readonly IEnumerable<ISpecificEntityTypeFormatter> _formatters;

        public GlobalEntityTypeFormatter(IEnumerable<ISpecificEntityTypeFormatter> formatters)
        {
            _formatters = formatters;
        }

        public FormattedEntityDetails GetDetails(object entity)
        {
            // Single throws unless exactly one formatter matches. So formatters for both a type
            // and its base type would both match a derived entity, and a null entity matches none
            // because IsInstanceOfType returns false for null.
            return _formatters.Single(f => f.ForType.IsInstanceOfType(entity)).GetDetails(entity);
        }
    }
}
