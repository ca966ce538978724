/*
 * One property value of a manufacturer, linked to its definition by PropertyDefinitionId, with the
 * property name kept as text.
 */
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Entities.Manufacturers
{
	public class ManufacturerProperty : IIdentity
	{
		public int ManufacturerId { get; set; }
		public int PropertyDefinitionId { get; set; }
		public string PropertyName { get; set; }
		public string PropertyValue { get; set; }
		public int? Id { get; set; }
	}
}
