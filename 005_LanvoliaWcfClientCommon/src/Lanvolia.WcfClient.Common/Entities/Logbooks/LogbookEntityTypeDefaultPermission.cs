/*
 * Data row that pairs an entity type and an optional node type with a VisibleToUserId.
 */
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Entities.Logbooks
{
	public class LogbookEntityTypeDefaultPermission
	{
		public EntityType EntityType { get; set; }
		public int Id { get; set; }
		public NodeType? NodeType { get; set; }
		public int VisibleToUserId { get; set; }
	}
}
