using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// The two counts follow different rules: the existing count ignores the user's supplier
    /// permissions, while the neglected count depends on them.
    /// </summary>
    [DataContract]
    public class DeviceWithNeglectedDocumentInformationDto
    {
        [DataMember(Order = 1)]
        public ComposedDeviceDto ComposedDevice { get; set; }
        /// <summary>
        /// Gibt die Anzahl der vorhanden DeviceDocumentLinks an. (Unabhängig von der Berechtigung des Benutzers für die Lieferanten)
        /// </summary>
        [DataMember(Order = 2)]
        public int NumberOfExistingDeviceDocumentLinks { get; set; }
        /// <summary>
        /// Gibt die Anzahl der nicht für diesen Parts List angestoßenen, freigegebenen DeviceDocumentLinks an. (Abhängig von der Berechtigung des Benutzers für die Lieferanten)
        /// </summary>
        [DataMember(Order = 3)]
        public int NumberOfNeglectedDeviceDocumentLinks { get; set; }
    }
}
