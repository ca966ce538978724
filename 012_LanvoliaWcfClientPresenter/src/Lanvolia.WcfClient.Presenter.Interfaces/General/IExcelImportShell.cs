/*
 * Declares the view side of a spreadsheet device import: it opens a file, reports progress as a
 * count against a total, holds the entries read, and switches to check-ready or finished states.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices.DevicesImport;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IExcelImportShell : IView
    {
        void Open(string filename);
        void UpdateTotal(int value, int total);
        IList<DeviceImportEntry> Devices { get; set; }

        void SetStateReadyForCheckImport();

        void SetStateFinishedImport();
    }
}
