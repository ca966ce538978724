/*
 * A parts list line built on ComposedDevice. It keeps imported values as raw strings next to typed
 * fields, for example ImportDeviceCount as text beside the nullable DeviceCount. It also holds
 * device tag parts, consolidated article and manufacturer names, and optional import, check and
 * approval statuses. PartsListId links it to its list. GetClone creates a new PartsListItem
 * through the static AutoMapper Mapper.
 */
namespace Lanvolia.WcfClient.Common.Entities.PartsLists
{
	public class PartsListItem : Devices.ComposedDevice
	{
		public int? DeviceCount { get; set; }
		public int? DeviceId { get; set; }
		public string ImportArticleNumber { get; set; }
		public string ImportArticleType { get; set; }
		public string ImportDescription { get; set; }
		public string ImportDeviceCount { get; set; }
		public string ImportManufacturerName { get; set; }
		public string ImportLanvoliaId { get; set; }
		public string ImportPosition { get; set; }
		public string ImportStandard { get; set; }
		public string ImportDenomination { get; set; }
		public string ImportAssemblyOrModule { get; set; }
		public bool IsNeutral { get; set; }
		public Enums.CadDeviceNeutralisation Neutralisation { get; set; }
		public int? OriginalPartsListItemId { get; set; }
		public int PartsListId { get; set; }
		public string ImportReplacementOrWearingPart { get; set; }
		public string DeviceTagPlant { get; set; }
		public string DeviceTagLocation { get; set; }
		public string DeviceTagMainPart { get; set; }
		public string DeviceTagSubPart { get; set; }
		public string DeviceTagFull { get; set; }
		public string ImportPartNumberOfSupplier { get; set; }
		public string ImportUnitOfQuantity { get; set; }
		public string ImportUnitOfQuantityValue { get; set; }
		public string ImportIdentNumber { get; set; }
		public string ImportDeviceClassification { get; set; }
		public string ConsolidatedArticleNumber { get; set; }
		public string ConsolidatedManufacturerName { get; set; }
		public Enums.DeviceStatusAtOrderDate? DeviceStatusAtOrderDate { get; set; }
		public Enums.PartsListItemImportStatus? PartsListItemImportStatus { get; set; }
		public Enums.PartsListItemCheckStatus? PartsListItemCheckStatus { get; set; }
		public Enums.KindOfApproval? KindOfApproval { get; set; }
		public string UniversalApprovalId { get; set; }
		public int? TotalDeviceCount { get; set; }
		/// <summary>
		/// This is nullable here, while Node's MultiplierForPartsLists is an int that defaults to
		/// 1.
		/// </summary>
		public int? MultiplierForPartsLists { get; set; }

		public PartsListItem GetClone()
		{
			// Needs a registered AutoMapper map for PartsListItem, since the copied members come
			// from that map rather than from hand-written code.
			return AutoMapper.Mapper.Map<PartsListItem>(this);
		}
	}
}
