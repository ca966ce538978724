/*
 * Manufacturer list item. Text returns ManufacturerName, and ImageKey is "ManufacturerRanking"
 * followed by the name of the ManufacturerRanking enum value. CloneTo fills an existing target and
 * GetClone builds a new instance, both through the static AutoMapper Mapper, which needs a
 * registered Manufacturer map.
 */
using AutoMapper;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Interfaces;
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Entities.Manufacturers
{
	public class Manufacturer : IBaseItem
	{
		public int? Id { get; set; }
		public string ImageKey { get { return "ManufacturerRanking" + ManufacturerRanking; } }
		public string ManufacturerName { get; set; }
		public IList<ManufacturerPermissionFunction> ManufacturerPermissionsForCurrentUser { get; set; }
		public ManufacturerRanking ManufacturerRanking { get; set; }
		public string Text { get { return ManufacturerName; } }

		public void CloneTo(Manufacturer target)
		{
			Mapper.Map(this, target);
		}

		public Manufacturer GetClone()
		{
			var clonedData = Mapper.Map<Manufacturer>(this);
			return clonedData;
		}
	}
}
