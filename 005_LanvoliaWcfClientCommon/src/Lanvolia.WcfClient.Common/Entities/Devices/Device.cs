/*
 * Client-side device record holding catalogue data, dimensions, certificates, maintenance dates,
 * audit fields and the current user's manufacturer permissions. Descriptive texts are
 * multilanguage strings. Display members are computed in a chain: Text embeds LanvoliaIdFull,
 * which wraps LanvoliaId. LanvoliaId is built by LanvoliaIdHelper from Id, plus a version string
 * from the major and revision numbers when IsDeviceOrDeviceGroupItem returns true. Nothing is
 * cached, so changing Id or either version number changes the displayed text on the next read.
 */
using System;
using System.Collections.Generic;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Extensions;
using Lanvolia.WcfClient.Common.Helpers;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Entities.Devices
{
    public class Device : IBaseItem, IRecordInfo
    {
        /// <summary>
        /// Starts DeviceTypeName, Description and Remark as empty multilanguage strings and the
        /// permission list as empty, so readers need not null-check them right after construction.
        /// Denomination is not initialised here and stays null until set.
        /// </summary>
        public Device()
        {
            this.DeviceTypeName = new MultilanguageString();
            this.Description = new MultilanguageString();
            this.Remark = new MultilanguageString();
            this.ManufacturerPermissionsForCurrentUser = new List<ManufacturerPermissionFunction>();
        }

        public string ArticleNumber { get; set; }

        public string ArticleType { get; set; }

        public string Standard { get; set; }

        public string CertificateCCC { get; set; }

        public string CertificateCE { get; set; }

        public string CertificateCSA { get; set; }

        public string CertificateUL { get; set; }

        public DateTime DateCreated { get; set; }

        public DateTime DateUpdated { get; set; }

        public float? Depth { get; set; }

        public MultilanguageString Description { get; set; }

        public MultilanguageString Denomination { get; set; }

        public int DeviceClassId { get; set; }

        public string DeviceClassName { get; set; }

        public DeviceStatus DeviceStatus { get; set; }

        public bool HasEplanDataPortalDocument { get; set; }

        public int DeviceTypeId { get; set; }

        public MultilanguageString DeviceTypeName { get; set; }

        public int DeviceVersionMajor { get; set; }

        public int DeviceVersionRevision { get; set; }

        public float? Diameter { get; set; }

        public DateTime? FirstTimeMaintainedAt { get; set; }

        public DateTime? FourthTimeMaintainedAt { get; set; }

        public float? Height { get; set; }

        public float? Length { get; set; }

        public int ManufacturerId { get; set; }

        public string ManufacturerName { get; set; }

        /// <summary>
        /// Has a public setter, so callers may replace the list created in the constructor.
        /// </summary>
        public IList<ManufacturerPermissionFunction> ManufacturerPermissionsForCurrentUser { get; set; }

        public ManufacturerRanking ManufacturerRanking { get; set; }

        public string Note { get; set; }

        public int? PackingUnit { get; set; }

        public MultilanguageString Remark { get; set; }

        public string RepairTag { get; set; }

        public DateTime? SecondTimeMaintainedAt { get; set; }

        public string ServiceLife { get; set; }

        public string SparePartAvailability { get; set; }

        public string AdditionalManufacturerInformation { get; set; }

        public string Text
        {
            get
            {
                // Produces "<LanvoliaIdFull> - <ManufacturerName>: <ArticleNumber>". Interpolation
                // renders a null manufacturer name or article number as empty text.
                return $"{this.LanvoliaIdFull} - {this.ManufacturerName}: {this.ArticleNumber}";
            }
        }

        public string LanvoliaId
        {
            get
            {
                // Chooses between two forms. The versioned form is built from Id and
                // DeviceVersion. The universal-approval form is built from Id alone.
                if (this.IsDeviceOrDeviceGroupItem())
                {
                    return LanvoliaIdHelper.BuildLanvoliaId(this.Id, this.DeviceVersion);
                }

                return LanvoliaIdHelper.BuildLanvoliaIdForUniversalAppoval(this.Id);
            }
        }

        /// <summary>
        /// Wraps the id in a bracketed prefix; for example, an id text X yields "[LANVOLIA: X]".
        /// </summary>
        public string LanvoliaIdFull => "[LANVOLIA: " + this.LanvoliaId + "]";

        public int? Id { get; set; }

        public string ImageKey => "Device";

        public DateTime? ThirdTimeMaintainedAt { get; set; }

        public string PerformanceLevel { get; set; }

        public int UserIdCreated { get; set; }

        public int UserIdUpdated { get; set; }

        public string UserNameCreated { get; set; }

        public string UserNameUpdated { get; set; }

        public float? Width { get; set; }

        public float? ListPriceInEuro { get; set; }

        public KindOfDevice KindOfDevice { get; set; }

        /// <summary>
        /// Private and read only by the versioned branch of LanvoliaId. The helper turns the major
        /// and revision numbers into the version text.
        /// </summary>
        private string DeviceVersion
        {
            get
            {
                return LanvoliaIdHelper.BuildDeviceVersion(this.DeviceVersionMajor, this.DeviceVersionRevision);
            }
        }
    }
}
