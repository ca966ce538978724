using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// DeviceId is nullable, so an item can arrive without an id; ManufacturerId is an int and
    /// reads 0 when absent.
    /// </summary>
    [DataContract]
    public class DeviceIdentityInformationDto
    {
        /// <summary>
        /// Gibt die LANVOLIA-ID eines Geräts an
        /// </summary>
        [DataMember(Order = 1)]
        public int? DeviceId { get; set; }
        
        /// <summary>
        /// Identifikation der Herstellers im LANVOLIA
        /// </summary>
        [DataMember(Order = 2)]
        public int ManufacturerId { get; set; }

        /// <summary>
        /// Hersteller-Artikelnummer
        /// </summary>
        [DataMember(Order = 3)]
        public string ArticleNumber { get; set; }
    }
}
