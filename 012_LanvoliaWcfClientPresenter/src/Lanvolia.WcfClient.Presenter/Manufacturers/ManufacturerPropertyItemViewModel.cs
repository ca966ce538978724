/*
 * One manufacturer property grid row: the definition, the property it edits, and the bound cells,
 * whose ColumnValue UpdateChangedModels copies into Property.PropertyValue.
 */
using Lanvolia.WcfClient.Common.Entities.Manufacturers;

namespace Lanvolia.WcfClient.Presenter.Manufacturers
{
  public class ManufacturerPropertyItemViewModel
  {
    #region Properties

    public ManufacturerPropertyDefinition Definition { get; set; }
    public ManufacturerProperty Property { get; set; }

    public string ColumnName { get; set; }

    public string ColumnValue { get; set; }

    #endregion
  }
}
