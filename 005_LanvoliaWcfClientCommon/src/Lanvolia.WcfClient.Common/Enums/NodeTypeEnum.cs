/*
 * Node kinds for the client's tree, numbered in blocks of thousands. Undefined, Root and Oem take
 * 0 to 2, pool nodes take 1001 to 1009, Mfl nodes 2001 to 2006, project nodes 3000 to 3013 and
 * manufacturer nodes 4000 to 4003.
 */
using System;

namespace Lanvolia.WcfClient.Common.Enums
{
    [Flags]
    public enum NodeType
    {
        /// <summary> Ungültige Standardauswahl </summary>
        Undefined              = 0,
        /// <summary> OemRoot mit Kind </summary>
        Root                   = 1,
        /// <summary> Root mit Kind </summary>
        Oem                    = 2,
        /// <summary>
        /// Each block's root takes the x001 value: PoolRoot is 1001, MflRoot 2001, ProjectRoot 3001
        /// and ManufacturerRoot 4001.
        /// </summary>
        PoolRoot               = 1001,
        PoolFolder             = 1002,
        PoolSection            = 1009,
        MflRoot                = 2001,
        MflFolder              = 2004,
        MflPlant               = 2005,
        Mfl                    = 2006,
        ProjectEquNo           = 3000,
        ProjectRoot            = 3001,
        ProjectFolder          = 3002,
        ProjectPlant           = 3005,
        ProjectContract        = 3010,
        Project                = 3011,
        ProjectSubSection      = 3012,
        ProjectSubsystem       = 3013,
        ManufacturersOem       = 4000,
        ManufacturerRoot       = 4001,
        ManufacturerFolder     = 4002,
        ManufacturerDevicesList= 4003,
    }
}
