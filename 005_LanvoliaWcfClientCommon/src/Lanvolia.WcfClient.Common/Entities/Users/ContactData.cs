/*
 * Holds a person's contact details: names, title, company, business and home addresses, phone and
 * fax numbers, e-mail addresses and web page. It also holds manufacturer links and OEM and
 * supplier flags, plus a fixed image key and a display text built from that key and the Id.
 */
namespace Lanvolia.WcfClient.Common.Entities.Users
{
  using Lanvolia.WcfClient.Common.Interfaces;

  public class ContactData : IBaseItem, IIdentity
  {
    #region Public Properties

    public string BusinessAddressCity { get; set; }

    public string BusinessAddressCountry { get; set; }

    public string BusinessAddressPostalCode { get; set; }

    public string BusinessAddressState { get; set; }

    public string BusinessAddressStreet { get; set; }

    public string BusinessEmailAddress { get; set; }

    public string BusinessFaxNumber { get; set; }

    public string BusinessTelephoneNumber { get; set; }

    public string CompanyName { get; set; }

    public string Department { get; set; }

    public string FirstName { get; set; }

    public string HomeEmailAddress { get; set; }

    public string HomeFaxNumber { get; set; }

    public string HomeTelephoneNumber { get; set; }

    public int? Id { get; set; }

    /// <summary>
    /// A constant key, the same for every instance.
    /// </summary>
    public string ImageKey
    {
      get
      {
          return "ContactData";
      }
    }

    public bool IsOem { get; set; }

    public bool IsSupplier { get; set; }

    public string JobTitle { get; set; }

    public string LastName { get; set; }

    /// <summary>
    /// Nullable, so a contact may have no manufacturer.
    /// </summary>
    public int? ManufacturerId { get; set; }

    public string ManufacturerName { get; set; }

    public string MobileTelephoneNumber { get; set; }

    /// <summary>
    /// Joins the image key and the Id: Id 7 gives "ContactData7", and a null Id gives just
    /// "ContactData", because null concatenates as empty.
    /// </summary>
    public string Text
    {
      get
      {
        return ImageKey + Id;
      }
    }

    public string Title { get; set; }

    public string WebPage { get; set; }

    #endregion
  }
}
