using System.Runtime.Serialization;



namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// Information with the client files.
    /// </summary>
    [DataContract]
    public class ClientFileInformationDto : FileInformationDto
    {


        /// <summary>
        /// The md5 of the file.
        /// </summary>
        [DataMember(Order=1)]
        public string Md5 { get; set; }

    }

}
