/*
 * A User that also carries a manufacturer, that manufacturer's name and ranking, and a full name.
 */
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Entities.Manufacturers
{
	public class ManufacturerManager : User
	{
		public Manufacturer Manufacturer { get; set; }
		public string ManufacturerName { get; set; }
		public string FullName { get; set; }
		public ManufacturerRanking ManufacturerRanking { get; set; }
	}
}
