/*
 * The static constructor builds two shared Manufacturer placeholders with Id -1 and Id 743, each
 * with an empty permission list. Every caller sees these same instances.
 */
namespace Lanvolia.WcfClient.Common.Entities.Manufacturers
{
	public class DefaultManufacturers
	{
		public static Manufacturer Independent { get; private set; }
		public static Manufacturer SelectOrRequestManufacturer { get; private set; }

		static DefaultManufacturers()
		{
			Independent = new Manufacturer
			{
				Id = -1,
				ManufacturerPermissionsForCurrentUser = new System.Collections.Generic.List<Enums.ManufacturerPermissionFunction>()
			};

			SelectOrRequestManufacturer = new Manufacturer
			{
				Id = 743,
				ManufacturerPermissionsForCurrentUser = new System.Collections.Generic.List<Enums.ManufacturerPermissionFunction>()
			};
		}

		/// <summary>
		/// Only Independent gets the name, so SelectOrRequestManufacturer keeps a null name.
		/// </summary>
		public static void InitializeOrUpdate(string manufacturerName)
		{
			Independent.ManufacturerName = manufacturerName;
		}
	}
}
