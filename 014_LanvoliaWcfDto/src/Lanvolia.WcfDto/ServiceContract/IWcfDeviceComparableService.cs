namespace Lanvolia.WcfDto.ServiceContract
{
    using System.Collections.Generic;
    using System.ServiceModel;

    using Lanvolia.WcfDto.Attributes;
    using Lanvolia.WcfDto.Dtos;

    /// <summary>
    /// The i wcf device comparable service.
    /// </summary>
    [ServiceContract]
    [StandardFaults]
    public interface IWcfDeviceComparableService : IContract
    {
        #region PUBLIC METHODS

        /// <summary>
        /// adds multiple devices to a device comparable group.
        /// </summary>
        /// <param name="deviceComparableGroupId">
        /// id of the DeviceComparableGroup
        /// </param>
        /// <param name="deviceIds">
        /// list of deviceids which belongs to this DeviceComparableGroup
        /// </param>
        [OperationContract]
        void AddDevicesToDeviceComparableGroup(int deviceComparableGroupId, IList<int> deviceIds);

        /// <summary>
        /// Deletes a device comparable by device comparable group and device.
        /// </summary>
        /// <param name="deviceComparableGroupId">
        /// The device Comparable Group Id.
        /// </param>
        /// <param name="deviceId">
        /// The device Id.
        /// </param>
        [OperationContract]
        void DeleteDeviceComparableByDeviceComparableGroupAndDevice(int deviceComparableGroupId, int deviceId);

        /// <summary>
        /// Deletes a device comparable group with all of its device comparables.
        /// </summary>
        /// <param name="deviceComparableGroupDto">
        /// The device comparable group dto.
        /// </param>
        [OperationContract]
        void DeleteDeviceComparableGroup(DeviceComparableGroupDto deviceComparableGroupDto);

        /// <summary>
        /// Query all device comparable groups without any filtering
        /// </summary>
        /// <returns>
        /// The <see cref="IList"/>.
        /// </returns>
        [OperationContract]
        IList<DeviceComparableGroupDto> GetAllComparableGroups();

        /// <summary>
        /// get all DeviceComparableGroups in which the Device-Id exists
        /// </summary>
        /// <param name="deviceId">
        /// id of the device
        /// </param>
        /// <returns>
        /// A list of DeviceComparableGroupDtos
        /// </returns>
        [OperationContract]
        IList<DeviceComparableGroupDto> GetAllDeviceComparableGroupsForDevice(int deviceId);

        /// <summary>
        /// get all devices in the DeviceComparableGroup
        /// </summary>
        /// <param name="deviceComparableGroupId">
        /// id of the DeviceComparableGroup
        /// </param>
        /// <returns>
        /// A list of DeviceDtos
        /// </returns>
        [OperationContract]
        IList<DeviceDto> GetAllDevicesInDeviceComparableGroup(int deviceComparableGroupId);

        /// <summary>
        /// Saves the device comparable group.
        /// </summary>
        /// <param name="deviceComparableGroupDto">
        /// The device comparable group dto.
        /// </param>
        /// <returns>
        /// The <see cref="DeviceComparableGroupDto"/>.
        /// </returns>
        [OperationContract]
        DeviceComparableGroupDto SaveDeviceComparableGroup(DeviceComparableGroupDto deviceComparableGroupDto);

        #endregion
    }
}
