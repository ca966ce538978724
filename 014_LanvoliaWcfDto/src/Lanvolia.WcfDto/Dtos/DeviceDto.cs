using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using Lanvolia.WcfDto.Enums;


namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// This class is a data transfer object for class Lanvolia.BusinessLayer.Interfaces.BoundaryConditions.IDevice.
    /// It inherits from class BaseItemDto and adds some more attributes.
    /// </summary>
    /// <remarks>
    /// Do not change this class.
    /// Any kind of changes may cause data loss in existing databases.
    /// This class maps the entity Device.
    /// Attribute ManufacturerId refers to the superior Manufacturer.Id attribute. 
    /// Attribute DeviceClassId refers to the superior DeviceClass.Id attribute. In the current version DeviceClassId is always 0.
    /// Attribute DeviceTypeId refers to the superior DeviceType.Id attribute.
    /// </remarks>
    [Serializable]
    [DataContract]
    public class DeviceDto : BaseItemDto
    {
        /// <summary>
        /// Product code of the article, example "BC1561-5X".        
        /// </summary>
        [DataMember(Order = 1)]
        public string ArticleNumber { get; set; }

        /// <summary>
        /// Article type, if the article number contains a version e.g. UX5073R_Ver3.0, this attribute contains the real article number without the version "UX5073R_Ver".       
        /// </summary>
        [DataMember(Order = 2)]
        public string ArticleType { get; set; }

        /// <summary>
        /// The id of the Manufacturer entity relation.
        /// </summary>
        [DataMember(Order = 3)]
        public int ManufacturerId { get; set; }

        /// <summary>
        /// The name of the manufacturer entitiy relation.
        /// </summary>
        [DataMember(Order = 4)]
        public string ManufacturerName { get; set; }

        /// <summary>        
        /// Norm, standard with which compliance was certified, example ISO 9001:2000.        
        /// </summary>
        [DataMember(Order = 5)]
        public string Standard { get; set; }

        /// <summary>        
        /// Cross reference number (CCC certificate), example 20004334.        
        /// </summary>
        [DataMember(Order = 6)]
        public string CertificateCCC { get; set; }

        /// <summary>        
        /// Cross reference number (CE certificate), example KB-08-011-X.       
        /// </summary>
        [DataMember(Order = 7)]
        public string CertificateCE { get; set; }

        /// <summary>        
        /// Cross reference number (CSA certifacte), example 111.        
        /// </summary>
        [DataMember(Order = 8)]
        public string CertificateCSA { get; set; }

        /// <summary>        
        /// Cross reference number (UL certificate), example 333.        
        /// </summary>
        [DataMember(Order = 9)]
        public string CertificateUL { get; set; }

        /// <summary>
        /// The date when the device entity was created.
        /// </summary>
        [DataMember(Order =10)]
        public DateTime DateCreated { get; set; }


        /// <summary>        
        /// The date when the device entity was last updated.
        /// </summary>
        [DataMember(Order =11)]
        public DateTime DateUpdated { get; set; }

        /// <summary>        
        /// Depth of the article [mm], example 12.7.        
        /// </summary>
        [DataMember(Order = 12)]
        public float? Depth { get; set; }

        /// <summary>        
        /// Further descriptive information about the article.        
        /// </summary>
        [DataMember(Order = 13)]
        public string Description { get; set; }

        /// <summary>
        /// The denomination.
        /// </summary>
        [DataMember(Order = 14)]
        public string Denomination { get; set; }

        /// <summary>
        /// The id of the device class entity relation.
        /// </summary>
        [DataMember(Order = 15)]
        public int DeviceClassId { get; set; }

        /// <summary>
        /// The name of the device class entity relation.
        /// </summary>
        [DataMember(Order = 16)]
        public string DeviceClassName { get; set; }

        /// <summary>        
        /// The status of the device entity.        
        /// There could be the following enumeration members: Created, ReferenceWithTextSearch, UpdatedByManufacturer, UpdatedByOem, 
        /// ClassifiedByOem and ReferenceDateSelected.
        /// </summary>
        [DataMember(Order = 17)]
        public DeviceStatusEnum DeviceStatus { get; set; }

        /// <summary>
        /// The id of the DeviceType entity relation.
        /// </summary>
        [DataMember(Order = 18)]
        public int DeviceTypeId { get; set; }

        /// <summary>
        /// The name of the DeviceType entity relation.
        /// </summary>
        [DataMember(Order = 19)]
        public string DeviceTypeName { get; set; }

        /// <summary>        
        /// Amendment state of the article, 1.        
        /// </summary>
        [DataMember(Order = 20)]
        public int DeviceVersionMajor { get; set; }

        /// <summary>        
        /// Amendment state of the article, 4.        
        /// </summary>
        [DataMember(Order = 21)]
        public int DeviceVersionRevision { get; set; }

        /// <summary>        
        /// Diameter of the article, example 12.7.       
        /// </summary>
        [DataMember(Order =22)]
        public float? Diameter { get; set; }

        /// <summary>        
        /// The time stamp when the first maintenance for the device entity was carried out.
        /// </summary>
        [DataMember(Order =23)]
        public DateTime? FirstTimeMaintainedAt { get; set; }

        /// <summary>        
        /// The time stamp when the fourth maintenance for the device entity was carried out.
        /// </summary>
        [DataMember(Order =24)]
        public DateTime? FourthTimeMaintainedAt { get; set; }

        /// <summary>
        /// True if the entity has documents of type EplanDataPortal.
        /// </summary>
        [DataMember(Order=25)]
        public bool HasEplanDataPortalDocument { get; set; }

        /// <summary>
        /// True if the entity has documents of type DeviceCoverImage.
        /// </summary>
        [DataMember(Order=26)]
        public bool HasDeviceCoverImageDocument { get; set; }

        /// <summary>        
        /// Height of the article [mm], example 12.7.        
        /// </summary>
        [DataMember(Order = 27)]
        public float? Height { get; set; }

        /// <summary>        
        /// Length of the article [mm], example 12.7.        
        /// </summary>
        [DataMember(Order = 28)]
        public float? Length { get; set; }

        /// <summary>
        /// This list has no summary, and nothing in this class fills it or ties it to the other
        /// members. The name marks it as depending on the user who asked, not on the stored device,
        /// so two callers may get different lists for the same device. Order 29 places it between
        /// Length and ManufacturerRanking. Renaming it or changing its Order changes the data
        /// contract that clients built against this class expect. The list may arrive as null or
        /// empty, so readers should handle both cases.
        /// </summary>
        [DataMember(Order=29)]
        public IList<ManufacturerPermissionFunctionEnum> ManufacturerPermissionsForCurrentUser { get; set; }

        /// <summary>        
        /// The manufacturer ranking of this entity, eg. Company.     
        /// </summary>
        [DataMember(Order=30)]
        public ManufacturerRankingEnum ManufacturerRanking { get; set; }

        /// <summary>
        /// Internal comment line.
        /// </summary>
        [DataMember(Order=31)]
        public string Note { get; set; }

        /// <summary>        
        /// Quantity per article, example 500.        
        /// </summary>
        [DataMember(Order = 32)]
        public int? PackingUnit { get; set; }

        /// <summary>        
        /// PL level, example Cat 1.        
        /// </summary>
        [DataMember(Order = 33)]
        public string PerformanceLevel { get; set; }

        /// <summary>
        /// Contains additional remarks.
        /// </summary>
        [DataMember(Order=34)]
        public string Remark { get; set; }

        /// <summary>        
        /// Customer label (for company, for devices).        
        /// </summary>
        [DataMember(Order = 35)]
        public string RepairTag { get; set; }

        /// <summary>        
        /// The time stamp when the second maintenance for the device entity was carried out.
        /// </summary>
        [DataMember(Order=36)]
        public DateTime? SecondTimeMaintainedAt { get; set; }

        /// <summary>        
        /// The service life, expected period of clean durability.        
        /// </summary>
        [DataMember(Order = 37)]
        public string ServiceLife { get; set; }

        /// <summary>        
        /// Availability of spare parts, example 15 years.        
        /// </summary>
        [DataMember(Order = 38)]
        public string SparePartAvailability { get; set; }

        /// <summary>        
        /// The time stamp when the third maintenance for the device entity was carried out.
        /// </summary>
        [DataMember(Order=39)]
        public DateTime? ThirdTimeMaintainedAt { get; set; }
        
		/// <summary>        
        /// The id of the user who created the document.        
		/// Refers to User.Id.
        /// </summary>
        [DataMember(Order=40)]
        public int UserIdCreated { get; set; }


        /// <summary>
        /// The id of the user who create the entity.
        /// </summary>
        [DataMember(Order=41)]
        public int UserIdUpdated { get; set; }

        /// <summary>        
        /// The user name with which the user has logged on.        
        /// </summary>
        [DataMember(Order=42)]
        public string UserNameCreated { get; set; }

        /// <summary>        
        /// The user name with which the user has logged on.        
        /// </summary>
        [DataMember(Order=43)]
        public string UserNameUpdated { get; set; }

        /// <summary>        
        /// Width of the article [mm], example 12.7.        
        /// </summary>
        [DataMember(Order = 44)]
        public float? Width { get; set; }

        /// <summary>        
        /// List price, unit EUR, example 12.34.        
        /// </summary>
        [DataMember(Order = 45)]
        public float? ListPriceInEuro { get; set; }

        /// <summary>
        /// The string used to create the barcode.
        /// </summary>
        [DataMember(Order=46)]
        public string BarcodeValue { get; set; }

        /// <summary>
        /// True if this device is a device group.
        /// That means this device contains a list of device comparables, because it represents a device group.
        /// </summary>
        [DataMember(Order=47)]
        public bool IsDeviceGroup { get; set; }

        /// <summary>
        /// value of the attribute can contain additional manufacurer information like lot no.
        /// Only Service User can write this attribute. 
        /// All User types can read this attribute.
        /// </summary>
        [DataMember(Order = 48)]
        public string AdditionalManufacturerInformation { get; set; }

    }

}
