using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Common.Extensions
{
    public static class AutoMapperExtensions
    {
        /// <summary>
        /// List Extension Method (To use AutoMapper for mapping Lists)
        /// <example> <![CDATA[ var mapper = myList.Map<sourceType, DestinationType>(); ]]>
        /// <para> * Define a mapper. </para>
        /// </example>
        /// </summary>
        /// <typeparam name="TSource">Define your source Class.</typeparam>
        /// <typeparam name="TDest">Define your destination Class.</typeparam>
        /// <param name="source">Current instance of Source List.</param>
        /// <returns>Mapped List.</returns>
        public static List<TDest> Map<TSource, TDest>(this IEnumerable<TSource> source)
        {
            // AsOrdered keeps the result in source order even though items are mapped in parallel,
            // which means the static Mapper is called from several threads at once.
            return source.EmptyIfNull()
                .AsParallel()
                .AsOrdered()
                .Select(Mapper.Map<TSource, TDest>)
                .ToList();
        }
    }
}
