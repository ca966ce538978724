using System;

namespace Lanvolia.WcfClient.Common.Enums
{
    /// <summary>
    /// Undefined is 0, so a field or data member that was never assigned reads as Undefined rather
    /// than Planning.
    /// </summary>
    [Flags]
    public enum NodeStatus
    {
        /// <summary> Ungültige Standardauswahl </summary>
        Undefined               = 0,
        /// <summary> Planung </summary>
        Planning                = 1,
        /// <summary> Freigegeben </summary>
        Approved                = 2,
        /// <summary> Archiviert </summary>
        Archived                = 3,
        /// <summary> Nur Sonderfreigabe möglich </summary>
        OnlyWithSpecialPermit   = 4,
    }
}
