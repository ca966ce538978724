/*
 * Describes a device type with a multilanguage name, an optional id and audit fields, and clones
 * itself through AutoMapper.
 */
using System;
using AutoMapper;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Helpers;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Entities.Devices
{
    public class DeviceType : IIdentity
    {
        #region DeviceType

        /// <summary>
        /// The empty string is turned into a MultilanguageString by an implicit conversion, so the
        /// name starts set rather than left at its default.
        /// </summary>
        public DeviceType()
        {
            DeviceTypeName = string.Empty;
        }

        public MultilanguageString DeviceTypeName { get; set; }

        #endregion

        #region IIdentity

        public Int32? Id { get; set; }

        #endregion

        public DateTime DateCreated { get; set; }

        public string UserNameCreated { get; set; }

        public DateTime DateUpdated { get; set; }

        public string UserNameUpdated { get; set; }

        /// <summary>
        /// Recomputed on every read from DeviceTypeName, so it follows later name changes.
        /// </summary>
        public string TranslatedValue { get { return CommonMultilanguageStringConverter.ToString(DeviceTypeName); } }
        #region Methods

        public void CloneTo(DeviceType target)
        {
            Mapper.Map(this, target);
        }

        public DeviceType GetClone()
        {
            return Mapper.Map<DeviceType>(this);
        }

        #endregion
    }
}
