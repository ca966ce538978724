/*
 * Carries an Excel template for parts lists as a file name plus the raw file bytes.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class PartsListExcelTemplateDto
    {
        [DataMember(Order = 101)]
        public string FileName { get; set; }

        [DataMember(Order = 102)]
        public byte[] Data { get; set; }
    }
}
