/*
 * Settings contract for the device documents importer, holding only a manufacturer id.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class DeviceDocumentsImporterSettingsDto
    {
        [DataMember(Order = 1)]
        public int ManufacturerId { get; set; }
    }
}
