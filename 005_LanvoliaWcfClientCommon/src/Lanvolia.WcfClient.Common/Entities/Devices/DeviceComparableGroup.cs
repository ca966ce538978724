/*
 * Names a group of comparable devices, derives a fixed image key and id-based text, and clones
 * through AutoMapper onto a target or into a new instance.
 */
using Lanvolia.WcfClient.Common.Helpers;
using Lanvolia.WcfClient.Common.Interfaces;
using AutoMapper;

namespace Lanvolia.WcfClient.Common.Entities.Devices
{
    public class DeviceComparableGroup : IBaseItem
    {
        public string ComparableGroupName { get; set; }

        #region IIdentity

        public int? Id { get; set; }
        
        #endregion
        
        #region IBaseItem

        public string ImageKey { get { return "DeviceComparableGroup"; } }

        /// <summary>
        /// Example: Id 7 gives "DeviceComparableGroup7"; with a null Id the text is just the image
        /// key.
        /// </summary>
        public string Text { get { return ImageKey + Id; } }

        #endregion

        #region Methods

        public DeviceComparableGroup GetClone()
        {
            return Mapper.Map<DeviceComparableGroup>(this);
        }

        #endregion

        #region Methods

        public void CloneTo(DeviceComparableGroup target)
        {
            Mapper.Map(this, target);
        }

        #endregion
    }
}
