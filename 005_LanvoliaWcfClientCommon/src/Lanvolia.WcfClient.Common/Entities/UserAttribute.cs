/*
 * A key/value pair tied to a user by UserId, with an optional Id of its own.
 */
namespace Lanvolia.WcfClient.Common.Entities
{
  using Lanvolia.WcfClient.Common.Interfaces;

  public class UserAttribute : IIdentity
  {
    #region Public Properties

    public int? Id { get; set; }

    public string Key { get; set; }

    public int UserId { get; set; }

    public string Value { get; set; }

    #endregion
  }
}
