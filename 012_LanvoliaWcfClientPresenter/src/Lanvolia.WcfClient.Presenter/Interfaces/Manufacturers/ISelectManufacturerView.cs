/*
 * View contract for picking manufacturers: the list is write-only, the selection is read back as a
 * List, and ShellSelectionMode, a GridSelectionMode, can be both read and set.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers
{
    /// <summary>
    ///     Provides the functionality to select manufacturers.
    /// </summary>
    public interface ISelectManufacturerView : IView
    {
        List<Manufacturer> Manufacturers { set; }

        List<Manufacturer> SelectedManufacturers { get; }

        GridSelectionMode ShellSelectionMode { get; set; }
    }
}
