using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// Derived from JobParametersDto, so it must be known to the serializer to travel in
    /// JobDetailsDto.Parameters.
    /// </summary>
    [DataContract]
    [Serializable]
    public class PartsListStatusReportExportJobParametersDto
        : JobParametersDto
    {
        #region Properties

        /// <summary>
        /// Unset arrives as 0, not null.
        /// </summary>
        [DataMember(Order = 1)]
        public int BeneathNodeId { get; set; }

        /// <summary>
        /// Definiert die verwendete GUI-Language. Wenn diese definiert ist, werden für Property-Bezeichner diese statt der DataLanguage benutzt.
        /// </summary>
        [DataMember(Order = 2)]
        public string GuiLanguage { get; set; }

        /// <summary>
        /// Definiert die verwendete Datenlanguage
        /// </summary>
        [DataMember(Order = 3)]
        public string DataLanguage { get; set; }

        #endregion
    }
}
