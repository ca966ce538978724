// Stand-in of the maker's library Evlevel.Common (not to be had): the dictionary extensions the parts call, written from their callers.
using System;
using System.Collections.Generic;

namespace Evlevel.Common.Extensions
{
    public static class DictionaryExtensions
    {
        /// <summary>The value under the key; where there is none, the factory makes it and it is stored under the key.</summary>
        public static TValue TryGetOrSetValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TKey, TValue> valueFactory)
        {
            TValue value;
            if (!dictionary.TryGetValue(key, out value))
            {
                value = valueFactory(key);
                dictionary[key] = value;
            }

            return value;
        }

        /// <summary>The value under the key, or the given default where the key is not there.</summary>
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue)
        {
            TValue value;
            return dictionary.TryGetValue(key, out value) ? value : defaultValue;
        }
    }
}
