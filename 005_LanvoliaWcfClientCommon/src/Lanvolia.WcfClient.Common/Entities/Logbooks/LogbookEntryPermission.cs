/*
 * Links a logbook entry id to a user id that may see it.
 */
namespace Lanvolia.WcfClient.Common.Entities.Logbooks
{
	public class LogbookEntryPermission
	{
		public int Id { get; set; }
		public int LogbookEntryId { get; set; }
		public int VisibleToUserId { get; set; }
	}
}
