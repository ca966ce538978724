/*
 * Carries a user's login state (manufacturer, OEM and supplier flags, the user record and a web
 * page) as a base contract whose online and offline subtypes serialize through both the data
 * contract serializer and protobuf-net.
 */
using PB = global::ProtoBuf;
namespace Lanvolia.WcfDto.Dtos {
  [global::System.Runtime.Serialization.DataContract]
  [PB::ProtoInclude(2, typeof(OfflineUserDto))]
  [global::System.Runtime.Serialization.KnownType(typeof(OfflineUserDto))]
  [PB::ProtoInclude(1, typeof(OnlineUserDto))]
  [global::System.Runtime.Serialization.KnownType(typeof(OnlineUserDto))]
  public class LoginStateUserDto
  {
    public LoginStateUserDto() {}
    
    private bool _IsManufacturer;
    /// <summary>
    /// Member orders start at 101, keeping these field numbers apart from the subtype tags 1 and 2.
    /// </summary>
    [global::System.Runtime.Serialization.DataMember(Order=101)]
    public bool IsManufacturer
    {
      get { return _IsManufacturer; }
      set { _IsManufacturer = value; }
    }
    private bool _IsOem;
    [global::System.Runtime.Serialization.DataMember(Order=102)]
    public bool IsOem
    {
      get { return _IsOem; }
      set { _IsOem = value; }
    }
    private bool _IsSupplier;
    [global::System.Runtime.Serialization.DataMember(Order=103)]
    public bool IsSupplier
    {
      get { return _IsSupplier; }
      set { _IsSupplier = value; }
    }
  
    private UserDto _User;
    [global::System.Runtime.Serialization.DataMember(Order=104)]
    public UserDto User
    {
      get { return _User; }
      set { _User = value; }
    }
    private string _WebPage;
    [global::System.Runtime.Serialization.DataMember(Order=105)]
    public string WebPage
    {
      get { return _WebPage; }
      set { _WebPage = value; }
    }
  }
}
