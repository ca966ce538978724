/*
 * Holds the grid rows for one manufacturer and copies each row's edited ColumnValue back into its
 * ManufacturerProperty before saving.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;

namespace Lanvolia.WcfClient.Presenter.Manufacturers
{
  public class ManufacturerPropertiesViewModel
  {
    #region Properties

    public List<ManufacturerPropertyItemViewModel> ManufacturerProperties { get; set; } = new List<ManufacturerPropertyItemViewModel>();

    #endregion

    #region Methods

    public void UpdateChangedModels()
    {
      foreach (ManufacturerPropertyItemViewModel viewModel in this.ManufacturerProperties)
      {
        // Overwrites every row's value, edited or not; each row needs a non-null Property.
        viewModel.Property.PropertyValue = viewModel.ColumnValue;
      }
    }
    #endregion
  }
}
