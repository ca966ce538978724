/*
 * Result contract of a device documents import: a success flag and the number of device documents
 * imported.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class DeviceDocumentsImporterResultDto
    {
        [DataMember(Order = 1)]
        public bool IsSuccessful { get; set; }

        [DataMember(Order = 2)]
        public int NumberOfImportedDeviceDocuments { get; set; }
    }
}
