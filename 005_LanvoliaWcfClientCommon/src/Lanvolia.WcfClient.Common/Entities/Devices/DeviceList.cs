/*
 * Describes a named device list tied to a node, with its type, item count and audit fields. It
 * derives its image key and text from a constant and the id.
 */
using System;
using AutoMapper;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Entities.Devices
{
    public class DeviceList : IBaseItem, ICloneable<DeviceList>
    {
        #region Public Properties

        public DateTime DateCreated { get; set; }

        public DateTime DateUpdated { get; set; }

        public string DeviceListName { get; set; }

        public DeviceListType DeviceListType { get; set; }

        #region IIdentity

        public int? Id { get; set; }

        #endregion IIdentity

        #region IBaseItem

        public string ImageKey { get { return "DeviceList"; } }

        #endregion IBaseItem

        /// <summary>
        /// Non-nullable, so an unset node id reads as 0.
        /// </summary>
        public int NodeId { get; set; }

        public MultilanguageString NodeName { get; set; }

        public int NumberOfItems { get; set; }

        #region IBaseItem

        /// <summary>
        /// Example: Id 5 gives "DeviceList5"; a null Id leaves just "DeviceList".
        /// </summary>
        public string Text { get { return ImageKey + Id; } }

        #endregion IBaseItem

        public int UserIdCreated { get; set; }

        public int UserIdUpdated { get; set; }

        public string UserNameCreated { get; set; }

        public string UserNameUpdated { get; set; }

        #endregion Public Properties

        #region Methods

        /// <summary>
        /// Copies onto an existing target via the static AutoMapper mapper; GetClone maps into a
        /// new instance instead.
        /// </summary>
        public void CloneTo(DeviceList target)
        {
            Mapper.Map(this, target);
        }

        public DeviceList GetClone()
        {
            return Mapper.Map<DeviceList>(this);
        }

        #endregion               
    }
}
