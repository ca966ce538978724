namespace Lanvolia.WcfDto.ServiceContract
{
    using System.Collections.Generic;
    using System.ServiceModel;

    using Lanvolia.WcfDto.Attributes;
    using Lanvolia.WcfDto.Dtos;
    using Lanvolia.WcfDto.Dtos.Response;

    /// <summary>
    /// The i wcf device list service.
    /// </summary>
    [ServiceContract]
    [StandardFaults]
    public interface IWcfDeviceListService : IContract
    {
        #region PUBLIC METHODS

        /// <summary>
        /// Adds the device list.
        /// </summary>
        /// <param name="dto">
        /// The dto.
        /// </param>
        /// <returns>
        /// The <see cref="DeviceListDto"/>.
        /// </returns>
        [OperationContract]
        DeviceListDto AddDeviceList(DeviceListDto dto);

        /// <summary>
        /// Deletes the device list.
        /// </summary>
        /// <param name="dto">
        /// The dto.
        /// </param>
        [OperationContract]
        void DeleteDeviceList(DeviceListDto dto);

        /// <summary>
        /// Gets all device list items for device list.
        /// </summary>
        /// <param name="deviceListId">
        /// The device list id.
        /// </param>
        /// <returns>
        /// The <see cref="DeviceListResponseDto"/>.
        /// </returns>
        [OperationContract]
        DeviceListResponseDto GetAllDeviceListItemsForDeviceList(int deviceListId);

        /// <summary>
        /// Gets the device lists for node.
        /// </summary>
        /// <param name="nodeId">
        /// The node id.
        /// </param>
        /// <returns>
        /// The <see cref="IList"/>.
        /// </returns>
        [OperationContract]
        IList<DeviceListDto> GetDeviceListsForNode(int nodeId);

        /// <summary>
        /// Updates the device list name.
        /// </summary>
        /// <param name="deviceListId">
        /// The device list id.
        /// </param>
        /// <param name="deviceListName">
        /// The device list name.
        /// </param>
        /// <returns>
        /// The <see cref="DeviceListDto"/>.
        /// </returns>
        [OperationContract]
        DeviceListDto UpdateDeviceListName(int deviceListId, string deviceListName);

        /// <summary>
        /// checks whether a node has device lists
        /// </summary>
        /// <param name="nodeId">
        /// The node id.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        [OperationContract]
        bool HasDeviceListsForNode(int nodeId);
        #endregion
    }
}
