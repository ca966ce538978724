/*
 * Carries one contact's name, phone, fax and e-mail details, business address, company and job
 * data, two role flags and an optional manufacturer link as a data contract. Only members marked
 * DataMember are serialized. DataContractSerializer writes them in ascending Order, after whatever
 * the base item type contributes.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    [DataContract]
    public class ContactDataDto : BaseItemDto
    {
        /// <summary>
        /// Every contact field is a plain string with no validation attribute, so null, empty or
        /// malformed values pass through serialization unchanged.
        /// </summary>
        [DataMember(Order = 1)]
        public string Title { get; set; }

        [DataMember(Order = 2)]
        public string FirstName { get; set; }

        [DataMember(Order = 3)]
        public string LastName { get; set; }

        [DataMember(Order = 4)]
        public string MobileTelephoneNumber { get; set; }

        [DataMember(Order = 5)]
        public string HomeEmailAddress { get; set; }

        [DataMember(Order = 6)]
        public string HomeFaxNumber { get; set; }

        [DataMember(Order = 7)]
        public string HomeTelephoneNumber { get; set; }

        [DataMember(Order = 8)]
        public string BusinessEmailAddress { get; set; }

        [DataMember(Order = 9)]
        public string BusinessFaxNumber { get; set; }

        [DataMember(Order = 10)]
        public string BusinessTelephoneNumber { get; set; }

        [DataMember(Order = 11)]
        public string BusinessAddressCountry { get; set; }

        [DataMember(Order = 12)]
        public string BusinessAddressCity { get; set; }

        [DataMember(Order = 13)]
        public string BusinessAddressPostalCode { get; set; }

        [DataMember(Order = 14)]
        public string BusinessAddressState { get; set; }

        [DataMember(Order = 15)]
        public string BusinessAddressStreet { get; set; }

        [DataMember(Order = 16)]
        public string CompanyName { get; set; }

        [DataMember(Order = 17)]
        public string Department { get; set; }

        [DataMember(Order = 18)]
        public string WebPage { get; set; }

        [DataMember(Order = 19)]
        public string JobTitle { get; set; }

        /// <summary>
        /// IsOem and IsSupplier are independent flags; nothing here stops both being true or both
        /// being false.
        /// </summary>
        [DataMember(Order = 20)]
        public bool IsOem { get; set; }

        [DataMember(Order = 21)]
        public bool IsSupplier { get; set; }
        /// <summary>
        /// Nullable, so the contract can describe a contact with no manufacturer without relying on
        /// a sentinel id such as 0.
        /// </summary>
        [DataMember(Order = 22)]
        public int? ManufacturerId { get; set; }

        [DataMember(Order = 23)]
        public string ManufacturerName { get; set; }
    }

}
