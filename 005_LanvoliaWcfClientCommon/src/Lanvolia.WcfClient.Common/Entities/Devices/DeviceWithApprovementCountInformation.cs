/*
 * Extends a composed device with one approval count entry per node-device link type and keeps that
 * list complete and ordered. A static list of every link type except Undefined drives the fill
 * step. The constructor runs that step after the base constructor, and the overridden
 * EnsureDynamicProperties runs it before the base property fill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Common.Entities.NodeLinks;
using Lanvolia.WcfClient.Common.Enums;
using AutoMapper;

namespace Lanvolia.WcfClient.Common.Entities.Devices
{
    public class DeviceWithApprovementCountInformation : ComposedDevice
    {
        #region Constructors

        public DeviceWithApprovementCountInformation()
        {
            EnsureDynamicPropertiesInternal();
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Built once from Enum.GetValues, so any value later added to NodeDeviceLinkType other
        /// than Undefined gets an entry without further changes here.
        /// </summary>
        private static readonly List<NodeDeviceLinkType> NodeDeviceLinkTypes = new List<NodeDeviceLinkType>(((NodeDeviceLinkType[])Enum.GetValues(typeof(NodeDeviceLinkType))).Where(x => x != NodeDeviceLinkType.Undefined).ToList());

        public List<ApprovedDeviceLinkTypeInformation> ApprovedNodeDeviceLinkInformationEntries { get; set; }

        #endregion Public Properties

        #region DevicePropertyHolder

        public override void EnsureDynamicProperties()
        {
            EnsureDynamicPropertiesInternal();
            base.EnsureDynamicProperties();
        }

        private void EnsureDynamicPropertiesInternal()
        {
            if (ApprovedNodeDeviceLinkInformationEntries == null)
            {
                ApprovedNodeDeviceLinkInformationEntries = new List<ApprovedDeviceLinkTypeInformation>();
            }


            // As in the base class, the fill runs only when the counts differ. Example: a list
            // holding an entry for one link type gets a zero-count entry for each other
            // non-Undefined type. Except also keeps duplicates out of what is added.
            if (ApprovedNodeDeviceLinkInformationEntries.Count != NodeDeviceLinkTypes.Count)
            {
                foreach (var nodeDeviceLinkType in NodeDeviceLinkTypes.Except(ApprovedNodeDeviceLinkInformationEntries.Select(x => x.NodeDeviceLinkType).ToList()))
                {
                    ApprovedNodeDeviceLinkInformationEntries.Add(new ApprovedDeviceLinkTypeInformation()
                    {
                        NodeDeviceLinkType = nodeDeviceLinkType,
                        NumberOfApprovedNodeDeviceLinks = 0
                    });
                }
            }

            // Drops any Undefined entries and sorts by enum value into a new list, replacing the
            // previous reference.
            ApprovedNodeDeviceLinkInformationEntries = ApprovedNodeDeviceLinkInformationEntries.Where(x => x.NodeDeviceLinkType != NodeDeviceLinkType.Undefined).OrderBy(x => x.NodeDeviceLinkType).ToList();
        }

        #endregion DevicePropertyHolder
    }
}
