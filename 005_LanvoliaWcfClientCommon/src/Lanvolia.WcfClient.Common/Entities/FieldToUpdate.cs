/*
 * Holds the name of one field that a caller wants updated.
 */
namespace Lanvolia.WcfClient.Common.Entities
{
  public class FieldToUpdate
  {
    #region Public Properties

    public string FieldName { get; set; }

    #endregion
  }
}
