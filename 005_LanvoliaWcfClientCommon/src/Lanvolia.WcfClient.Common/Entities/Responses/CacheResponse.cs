/*
 * Pairs a long cache id with a ComposedDeviceResponse bundle, and has no logic of its own.
 */
using System.Diagnostics.CodeAnalysis;

namespace Lanvolia.WcfClient.Common.Entities.Responses
{
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public class CacheResponse
    {
        public long MaximumCacheId { get; set; }
        public ComposedDeviceResponse DeviceResponse { get; set; }
        
    }
}
