// Stand-in of the maker's library Evlevel.Common (not to be had): the collection extensions the parts call, written from their callers.
using System.Collections.Generic;

namespace Evlevel.Common.Extensions
{
    public static class CollectionExtensions
    {
        /// <summary>Adds the items to the collection, in order.</summary>
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }

        /// <summary>Removes each of the items from the collection.</summary>
        public static void RemoveRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in new List<T>(items))
            {
                collection.Remove(item);
            }
        }

        /// <summary>Removes every element that matches the predicate.</summary>
        public static void RemoveWhere<T>(this ICollection<T> collection, System.Func<T, bool> predicate)
        {
            foreach (var item in new List<T>(collection))
            {
                if (predicate(item))
                {
                    collection.Remove(item);
                }
            }
        }
    }
}
