// Stand-in of the maker's library Evlevel.Common (not to be had): the collection extensions the parts call, written from their callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evlevel.Common.Extensions
{
    public static class EnumerableExtensions
    {
        public static ISet<T> ToSet<T>(this IEnumerable<T> source)
        {
            return new HashSet<T>(source);
        }
    

        /// <summary>The sequence itself, or an empty one where it is null.</summary>
        public static IEnumerable<T> EmptyIfNull<T>(this IEnumerable<T> source)
        {
            return source ?? Enumerable.Empty<T>();
        }

        /// <summary>Calls the action for each element, in order.</summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }

        /// <summary>Joins the texts with the separator between them.</summary>
        public static string Concatenate(this IEnumerable<string> source, string separator)
        {
            return string.Join(separator, source);
        }

        /// <summary>The index of the first element that matches, or -1 where none does.</summary>
        public static int FirstIndex<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            var index = 0;
            foreach (var item in source)
            {
                if (predicate(item))
                {
                    return index;
                }

                index++;
            }

            return -1;
        }
    

        /// <summary>The elements with distinct keys: the first of each key, in order.</summary>
        public static IEnumerable<T> Distinct<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            var seen = new HashSet<TKey>();
            foreach (var item in source)
            {
                if (seen.Add(keySelector(item)))
                {
                    yield return item;
                }
            }
        }

        /// <summary>A new list holding just the item.</summary>
        public static List<T> AsList<T>(this T item)
        {
            return new List<T> { item };
        }

        /// <summary>The index of the first element that matches, or -1 where none does.</summary>
        public static int FirstIndexOrDefault<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            return source.FirstIndex(predicate);
        }

        /// <summary>The values that are not null.</summary>
        public static IEnumerable<T> WithoutNulls<T>(this IEnumerable<T?> source) where T : struct
        {
            foreach (var item in source)
            {
                if (item.HasValue)
                {
                    yield return item.Value;
                }
            }
        }

        /// <summary>The elements in consecutive batches of the given size (the last one may be smaller).</summary>
        public static IEnumerable<IEnumerable<T>> Batch<T>(this IEnumerable<T> source, int size)
        {
            var batch = new List<T>(size);
            foreach (var item in source)
            {
                batch.Add(item);
                if (batch.Count == size)
                {
                    yield return batch;
                    batch = new List<T>(size);
                }
            }

            if (batch.Count > 0)
            {
                yield return batch;
            }
        }
    }
}
