using System.Linq;
using System.Runtime.Serialization;


namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// This class is a data transfer object for class Lanvolia.BusinessLayer.Interfaces.BoundaryConditions.ICompanyData.
    /// It inherits from class BaseItemDto and adds some more attributes.
    /// </summary>
    /// <remarks>
    /// Do not change this class.
    /// Any kind of changes may cause data loss in existing databases.
    /// This class maps the entity CompanyData.
    /// </remarks>
    [DataContract]
    public class CompanyDataDto : BaseItemDto
    {


        /// <summary>
        /// The name of the company.
        /// </summary>
        [DataMember(Order=1)]
        public string CompanyName { get; set; }

        /// <summary>
        /// The country, where the company resides.
        /// </summary>
        [DataMember(Order=2)]
        public string Country { get; set; }

        /// <summary>
        /// The city, where the company resides.
        /// </summary>
        [DataMember(Order=3)]
        public string City { get; set; }

        /// <summary>
        /// The postal code of the company.
        /// </summary>
        [DataMember(Order=4)]
        public string PostalCode { get; set; }

        /// <summary>
        /// The street, where the company resides.
        /// </summary>
        [DataMember(Order=5)]
        public string Street { get; set; }

        /// <summary>
        /// The email address of the user.
        /// </summary>
        [DataMember(Order=6)]
        public string EmailAddress { get; set; }

        /// <summary>
        /// The phone number of the user.
        /// </summary>
        [DataMember(Order=7)]
        public string TelephoneNumber { get; set; }

        /// <summary>
        /// The fax number of the user.
        /// </summary>
        [DataMember(Order=8)]
        public string FaxNumber { get; set; }

        /// <summary>
        /// The web page of the user.
        /// </summary>
        [DataMember(Order=9)]
        public string WebPage { get; set; }

    }

}
