/*
 * Extends Document with a device document link count and a match code, and declares its own
 * ManufacturerId alongside the one Document already has.
 */
using Lanvolia.WcfClient.Common.Entities.Manufacturers;

using System;

namespace Lanvolia.WcfClient.Common.Entities.Documents
{
    public class DeviceDocument : Document, Interfaces.ICloneable<DeviceDocument>
    {
        public int ManufacturerId { get; set; }

        /// <summary>
        /// A plain count of links, not the links themselves.
        /// </summary>
        public int NumberOfDeviceDocumentLinks { get; set; }

        public string MatchCode { get; set; }


        new public void CloneTo(DeviceDocument target)
        {
            throw new NotImplementedException();
        }

        new public DeviceDocument GetClone()
        {
            throw new NotImplementedException();
        }
    }
}
