/*
 * One flag per kind of data, such as devices or device documents, recording whether the
 * manufacturer is used there.
 */
namespace Lanvolia.WcfClient.Common.Entities.Manufacturers
{
	public class ManufacturerUsage
	{
		public bool UsedInAnyContactData { get; set; } 
		public bool UsedInAnyDevice { get; set; }
		public bool UsedInAnyDeviceClass { get; set; }
		public bool UsedInAnyDeviceDocument { get; set; }
		public bool UsedInAnyManufacturerDocumentLink { get; set; }
	}
}
