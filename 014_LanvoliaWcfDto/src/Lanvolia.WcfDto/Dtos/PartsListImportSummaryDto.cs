/*
 * Counts collected from a parts list import and returned as the Summary of
 * PartsListCadImportJobResultDto. Some counts are per item and others are per distinct device or
 * manufacturer.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    [Serializable]
    public class PartsListImportSummaryDto
    {
        #region Fields

        [DataMember(Order = 1)]
        public int NumberOfItems { get; set; }

        [DataMember(Order = 2)]
        public int NumberOfUnresolvedItems { get; set; }

        [DataMember(Order = 3)]
        public int NumberOfUnappovedItems { get; set; }

        [DataMember(Order = 4)]
        public int NumberOfItemsWithInvalidDeviceCount { get; set; }

        /// <summary>
        /// This count and the one below count distinct devices, so several items using the same
        /// device add one, not one per item.
        /// </summary>
        [DataMember(Order = 5)]
        public int NumberOfDifferntDevices { get; set; }

        [DataMember(Order = 6)]
        public int NumberOfDifferntDevicesWithAreNotApproved { get; set; }

        [DataMember(Order = 7)]
        public int NumberOfItemsWithEmptyArticleNumber { get; set; }

        [DataMember(Order = 8)]
        public int NumberOfDifferentUnknownManufacturers { get; set; }
        #endregion
    }
}
