/*
 * Change state of an item: Undefined is 0 and Unchanged is 4.
 */
using System;

namespace Lanvolia.WcfClient.Common.Enums
{
    [Flags]
    public enum UpdateState
    { 
        Undefined = 0,
        Add = 1,
        Delete = 2,
        Update = 3,
        Unchanged = 4
    }
}
