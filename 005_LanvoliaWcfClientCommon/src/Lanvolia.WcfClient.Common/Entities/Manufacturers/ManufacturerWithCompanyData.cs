/*
 * Pairs a Manufacturer with its CompanyData in one object.
 */
namespace Lanvolia.WcfClient.Common.Entities.Manufacturers
{
	public class ManufacturerWithCompanyData
	{
		public Manufacturer Manufacturer { get; set; }
		public CompanyData CompanyData { get; set; }
	}
}
