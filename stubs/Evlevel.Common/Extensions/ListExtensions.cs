// Stand-in of the maker's library Evlevel.Common (not to be had): the list extensions the parts call, written from their callers.
using System.Collections.Generic;

namespace Evlevel.Common.Extensions
{
    public static class ListExtensions
    {
        /// <summary>The list itself, or an empty list in place of null.</summary>
        public static IList<T> EmptyListIfNull<T>(this IList<T> list)
        {
            return list ?? new List<T>();
        }

        /// <summary>The list itself, or an empty list in place of null.</summary>
        public static List<T> EmptyListIfNull<T>(this List<T> list)
        {
            return list ?? new List<T>();
        }
    }
}
