/*
 * Describes a device class with its manufacturer and audit fields, and derives its image key and
 * display text from a constant and the id.
 */
using System;
using AutoMapper;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Entities.Devices
{
    public class DeviceClass : IBaseItem
    {
        public string DeviceClassName { get; set; }

        #region IBaseItem

        public int? Id { get; set; }

        public DateTime DateCreated { get; set; }

        public string UserNameCreated { get; set; }

        public DateTime DateUpdated { get; set; }

        public string UserNameUpdated { get; set; }

        public string ImageKey { get { return "DeviceClass"; } }

        #endregion

        public int ManufacturerId { get; set; }

        public string ManufacturerName { get; set; }

        public ManufacturerRanking ManufacturerRanking { get; set; }

        #region IBaseItem

        /// <summary>
        /// Example: Id 42 gives "DeviceClass42"; a null Id concatenates as empty, giving
        /// "DeviceClass".
        /// </summary>
        public string Text { get { return ImageKey + Id; } }

        #endregion

        #region Methods

        /// <summary>
        /// Both cloning methods use the static AutoMapper mapper, this one onto an existing target
        /// and GetClone into a new instance.
        /// </summary>
        public void CloneTo(DeviceClass target)
        {
            Mapper.Map(this, target);
        }

        public DeviceClass GetClone()
        {
            return Mapper.Map<DeviceClass>(this);
        }

        #endregion
    }
}
