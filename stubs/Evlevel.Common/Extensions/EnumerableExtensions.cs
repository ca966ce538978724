// Stand-in of the maker's library Evlevel.Common (not to be had): the collection extensions the parts call, written from their callers.
using System.Collections.Generic;

namespace Evlevel.Common.Extensions
{
    public static class EnumerableExtensions
    {
        public static ISet<T> ToSet<T>(this IEnumerable<T> source)
        {
            return new HashSet<T>(source);
        }
    }
}
