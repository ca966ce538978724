/*
 * Represents one entry of a device group: a composed device with a count, a replacement or wearing
 * part text, audit fields and detached copies of the device's descriptive values. The copying
 * constructor clones the source device and records its article, type, class and manufacturer
 * details separately. The default constructor creates an empty ComposedDevice, so it too needs
 * property definitions loaded.
 */
using System;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Entities.NodeLinks;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Helpers;
using Lanvolia.WcfClient.Common.Interfaces;
using AutoMapper;

namespace Lanvolia.WcfClient.Common.Entities.Devices
{
    public class DeviceGroupItem : IBaseItem, IRecordInfo, ICloneable<DeviceGroupItem>
    {
        #region Constructors

        /// <summary>
        /// Leaves ReplacementOrWearingPart null, while the copying constructor sets it to an empty
        /// string; DeviceCount starts at 1 in both.
        /// </summary>
        public DeviceGroupItem()
        {
            Device = new ComposedDevice();
            DeviceCount = 1;
        }

        /// <summary>
        /// fromComposedDevice must not be null, since its members are read directly.
        /// </summary>
        public DeviceGroupItem(ComposedDevice fromComposedDevice)
        {
            DeviceCount = 1;
            ReplacementOrWearingPart = string.Empty;

            // The clone's DeviceGroupItems is cleared, so the stored device carries no group item
            // list of its own; the source device keeps its list.
            Device = fromComposedDevice.GetClone();
            Device.DeviceGroupItems = null;

            // The detached values are read from the source, not the clone, and are set once here;
            // later changes to Device do not refresh them.
            DetachedArticleNumber = fromComposedDevice.ArticleNumber;
            DetachedArticleType = fromComposedDevice.ArticleType;
            DetachedDescription = fromComposedDevice.Description;
            DetachedDeviceClassName = fromComposedDevice.DeviceClassName;
            DetachedDeviceTypeId = fromComposedDevice.DeviceTypeId;
            DetachedDeviceTypeName = fromComposedDevice.DeviceTypeName;
            DetachedManufacturerName = fromComposedDevice.ManufacturerName;
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        ///     The referenced or device group composing device of this link.
        /// </summary>
        public ComposedDevice Device { get; set; }

        public string ReplacementOrWearingPart { get; set; }

        public int DeviceCount { get; set; }

        /// <summary>
        /// Details
        /// </summary>
        public DateTime DateCreated { get; set; }

        public DateTime DateUpdated { get; set; }

        public int UserIdCreated { get; set; }

        public int UserIdUpdated { get; set; }

        public string UserNameCreated { get; set; }

        public string UserNameUpdated { get; set; }

        /// <summary>
        /// details for undefined devices.
        /// </summary>
        public string DetachedManufacturerName { get; set; }

        public string DetachedArticleNumber { get; set; }

        public int? DetachedDeviceTypeId { get; set; }

        public MultilanguageString DetachedDeviceTypeName { get; set; }

        public MultilanguageString DetachedDescription { get; set; }

        public string DetachedDeviceClassName { get; set; }

        public string DetachedArticleType { get; set; }


        #endregion Public Properties

        #region IIdentity

        /// <summary>
        /// Returns an empty string while the device has no Id and otherwise forwards the device's
        /// LanvoliaId. Reading it while Device is null throws NullReferenceException.
        /// </summary>
        public string LanvoliaId
        {
            get
            {
                if (!Device.Id.HasValue)
                {
                    return string.Empty;
                }
                return Device.LanvoliaId;
            }
        }

        public int? Id { get; set; }

        #endregion IIdentity

        #region IBaseItem

        public string ImageKey { get; private set; }
        public string Text { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Both cloning methods use the static AutoMapper mapper, so how deeply Device is copied
        /// follows the configured mapping.
        /// </summary>
        public DeviceGroupItem GetClone()
        {
            return Mapper.Map<DeviceGroupItem>(this);
        }

        public void CloneTo(DeviceGroupItem target)
        {
            Mapper.Map(this, target);
        }

        #endregion Methods
    }
}
