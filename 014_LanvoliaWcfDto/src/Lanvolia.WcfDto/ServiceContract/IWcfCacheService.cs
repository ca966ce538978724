namespace Lanvolia.WcfDto.ServiceContract
{
    using System.Collections.Generic;
    using System.ServiceModel;

    using Lanvolia.WcfDto.Attributes;
    using Lanvolia.WcfDto.Dtos;
    using Lanvolia.WcfDto.Dtos.Response;

    /// <summary>
    /// The i wcf cache service.
    /// </summary>
    [ServiceContract]
    [StandardFaults]
    public interface IWcfCacheService : IContract
    {
        #region PUBLIC METHODS

        /// <summary>
        /// Gets the devices for cache.
        /// </summary>
        /// <param name="cacheId">
        /// The cache id.
        /// </param>
        /// <returns>
        /// The <see cref="CacheResponseDto"/>.
        /// </returns>
        [OperationContract]
        CacheResponseDto GetDevicesForCache(long? cacheId);

        /// <summary>
        /// Gets the manufacturers for cache.
        /// </summary>
        /// <param name="cacheId">
        /// The cache id (null: all manufacturers).
        /// </param>
        /// <returns>
        /// The manufacturers.
        /// </returns>
        [OperationContract]
        IList<ManufacturerDto> GetManufacturersForCache(long? cacheId);

        #endregion
    }
}
