/*
 * Audit fields internal to this assembly: the creation and update times, and the id and name of
 * the user for each.
 */
using System;

namespace Lanvolia.WcfClient.Common.Interfaces
{
    internal interface IRecordInfo
    {
        DateTime DateCreated { get; set; }
           DateTime DateUpdated { get; set; }
        Int32 UserIdCreated { get; set; }
        Int32 UserIdUpdated { get; set; }
        string UserNameCreated { get; set; }
        string UserNameUpdated { get; set; }
    }
}
