namespace Lanvolia.WcfDto.Dtos.Response
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The ruplan export response DTO.
    /// </summary>
    [DataContract]
    public class RuplanExportResponseDto
    {
        /// <summary>
        /// Gets or sets the data file.
        /// </summary>
        [DataMember(Order = 1)]
        public byte[] DataFileBuffer { get; set; }

        /// <summary>
        /// Gets or sets the info file first position.
        /// </summary>
        [DataMember(Order = 2)]
        public byte[] InfoFileBuffer1 { get; set; }

        /// <summary>
        /// Gets or sets the info file second position.
        /// </summary>
        [DataMember(Order = 3)]
        public byte[] InfoFileBuffer2 { get; set; }
    }
}
