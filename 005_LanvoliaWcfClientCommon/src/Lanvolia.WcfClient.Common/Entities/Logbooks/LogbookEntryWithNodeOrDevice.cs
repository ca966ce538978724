/*
 * LogbookEntry extended with a Node, a Device and a KindOfLogbookEntry, so one entry carries its
 * related node or device.
 */
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Entities.Logbooks
{
	public class LogbookEntryWithNodeOrDevice : LogbookEntry
	{
		public Node Node { get; set; }
		public Device Device { get; set; }
		public KindOfLogbookEntry KindOfLogbookEntry { get; set; }
	}
}
