/*
 * Identifies a changed property by its entity type, an optional entity id and the property name.
 */
namespace Lanvolia.WcfClient.Common.Entities
{
  using Lanvolia.WcfClient.Common.Enums;

  public class PropertyChangedData
  {
    #region Public Properties

    public EntityType EntityType { get; set; }

    public int? Id { get; set; }

    public string PropertyName { get; set; }

    #endregion
  }
}
