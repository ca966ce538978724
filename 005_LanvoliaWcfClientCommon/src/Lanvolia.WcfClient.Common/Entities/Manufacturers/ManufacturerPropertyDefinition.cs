/*
 * Definition of a manufacturer property, with a multilanguage name, an OemId and fields for
 * creation and last update. Clones are made with the static AutoMapper Mapper, which needs a
 * configured map for this type.
 */
using AutoMapper;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Interfaces;
using System;

namespace Lanvolia.WcfClient.Common.Entities.Manufacturers
{
	public class ManufacturerPropertyDefinition : IIdentity
	{
		public MultilanguageString PropertyName { get; set; }
		public int OemId { get; set; }
		public DateTime DateCreated { get; set; }
		public string UserNameCreated { get; set; }
		public DateTime DateUpdated { get; set; }
		public string UserNameUpdated { get; set; }
		public int? Id { get; set; }

		public void CloneTo(ManufacturerPropertyDefinition target)
		{
			Mapper.Map(this, target);
		}

		public ManufacturerPropertyDefinition GetClone()
		{
			var clonedData = Mapper.Map<ManufacturerPropertyDefinition>(this);
			return clonedData;
		}
	}
}
