/*
 * Parts-list source formats grouped by hundreds, with 100 and 101 sharing one source family.
 */
using System;

namespace Lanvolia.WcfClient.Common.Enums
{
    [Flags]
    public enum PartslistType
    {
        Undefined           = 0,
        Excel               = 10,
        RuplanPartsList     = 100,
        RuplanOrderList     = 101,
        Eplan               = 200,
        Comos               = 300,
    }
}
