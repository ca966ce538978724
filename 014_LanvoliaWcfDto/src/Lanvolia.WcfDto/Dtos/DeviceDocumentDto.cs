/*
 * Extends the document contract with a manufacturer id, a match code, a link count and the ids of
 * linked devices.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]

    [Serializable]
    public class DeviceDocumentDto : DocumentDto
    {
        [DataMember(Order = 1)]
        public int ManufacturerId { get; set; }

        /// <summary>
        /// This count is a separate field, so nothing here keeps it equal to
        /// LinkedDevicesIds.Count; the list itself may also be null.
        /// </summary>
        [DataMember(Order = 2)]
        public int NumberOfDeviceDocumentLinks { get; set; }

        [DataMember(Order = 3)]
        public List<int> LinkedDevicesIds { get; set; }

        [DataMember(Order = 4)]
        public string MatchCode { get; set; }
    }
}
