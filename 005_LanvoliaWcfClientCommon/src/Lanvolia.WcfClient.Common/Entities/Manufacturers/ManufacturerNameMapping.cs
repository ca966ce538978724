/*
 * Row mapping an EplanName string to a manufacturer through ManufacturerId.
 */
namespace Lanvolia.WcfClient.Common.Entities.Manufacturers
{
	public class ManufacturerNameMapping
	{

		public string EplanName { get; set; }
		public int? Id { get; set; }
		public int ManufacturerId { get; set; }
	}
}
