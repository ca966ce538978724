/*
 * Logbook record with raw bytes in LogbookData and the ids, names and timestamps of the creator
 * and last updater. Both clone methods go through the static AutoMapper Mapper, so a LogbookEntry
 * map must be configured before either is called.
 */
using AutoMapper;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Interfaces;
using System;

namespace Lanvolia.WcfClient.Common.Entities.Logbooks
{
    public class LogbookEntry : IIdentity
    {
        public DateTime DateCreated { get; set; }
        public DateTime DateUpdated { get; set; }
        public int? Id { get; set; }
		public byte[] LogbookData { get; set; }
		public User UserCreated { get; set; }
		public string UserCreatedName { get; set; }
		public int UserIdCreated { get; set; }
		public int UserIdUpdated { get; set; }
		public string UserUpdatedName { get; set; }

		public void CloneTo(LogbookEntry target)
		{
			Mapper.Map(this, target);
		}

		public LogbookEntry GetClone()
		{
			var clonedData = Mapper.Map<LogbookEntry>(this);
			return clonedData;
		}
    }
}
