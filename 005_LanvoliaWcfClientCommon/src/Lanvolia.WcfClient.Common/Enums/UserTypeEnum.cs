/*
 * User record kinds: Undefined is 0, Root 1, the group kinds 2 and 3, and User 8.
 */
using System;

namespace Lanvolia.WcfClient.Common.Enums
{
    [Flags]
    public enum UserType
    { 
        Undefined = 0,
        Root = 1,
        Group = 2,
        PublicGroup = 3,
        User = 8,
    }
}
