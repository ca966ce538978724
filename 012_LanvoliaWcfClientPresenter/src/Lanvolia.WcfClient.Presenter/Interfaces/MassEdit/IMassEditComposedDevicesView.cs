/*
 * View contract for mass editing composed devices, shaped like the catalog article version but
 * adding write-only device type and manufacturer lists and two string getters for a resource name
 * and a save form caption. Current cell flags for string, value list, date and numeric data pair
 * with the four SetMassEditButtonsFor calls.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.MassEdit
{
    public interface IMassEditComposedDevicesView : IView
    {
        IList<ComposedDevice> ComposedDevices { get; set; }
        bool CurrentCellHasStringValue { get; }
        bool CurrentCellHasValueListValue { get; }

        IList<DeviceClass> DeviceClasses { set; }

        IList<DeviceType> DeviceTypes { set; }
        IList<Manufacturer> Manufacturers { set; }
        string SelectedCell { get; }

        List<ComposedDevice> SelectedDevices { get; }
        bool CurrentCellHasDateValue { get; }
        bool CurrentCellHasNumericValue { get; }
        string SelectedCellCaption { get; }

        /// <summary>
        /// Returns a bool from a confirmation tied to the uniqueness of manufacturer and article
        /// number.
        /// </summary>
        bool ConfirmSaveDevicesHasNoUniqueManufacturerAndArticleNumberException();

        void DataChanged();

        void DisableMassEditButtons();

        string GetCurrentCellDataMember();

        string GetCurrentCellDisplayMember();

        List<IIdentity> GetCurrentCellValueList();

        void RefreshGrid();

        void SetMassEditButtonsForStrings(bool enable);

        void SetMassEditButtonsForValueLists(bool enable);

        string GetDevicesResourceName();
        string GetSaveDevicesFormCaption();
        void SetMassEditButtonsForDates(bool enable);

        void SetMassEditButtonsForNumbers(bool enable);

        void CheckIfCurrentCellIsManufacturerOrOrderNumberCell();

        bool CheckIfManufacturerOrOrderNumberHasChanged();
    }

    
}
