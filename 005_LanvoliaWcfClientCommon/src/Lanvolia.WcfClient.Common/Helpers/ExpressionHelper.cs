namespace Lanvolia.WcfClient.Common.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;

    using Evlevel.Common.Extensions;

    /// <summary>
    /// Builds lists of property names from lambdas (x => x.Name), so that names are checked by the compiler.
    /// </summary>
    public static class ExpressionHelper
    {
        public static IEnumerable<string> CreatePropertyList<T>(params Expression<Func<T, object>>[] properties)
        {
            return properties.Select(p => p.PropertyName());
        }
    }
}
