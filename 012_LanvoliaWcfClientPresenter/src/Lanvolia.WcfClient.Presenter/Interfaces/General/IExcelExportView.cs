/*
 * Excel export view. It holds caption, default and unique file name options, and the devices. It
 * gives a per-device count column value and reports whether the grid or data source is suited to
 * parts-list format.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IExcelExportView : IView
    {
        bool CreateUniqueFileName { get; set; }
        string DefaultFileName { get; set; }
        bool HasCountColumn { get; }
        IEnumerable<Device> Devices { get; }

        void SetCaption(string text);

        void SetGrid(object gridEx);

        void EnablePartsListFormatExport(bool enable);
        void EnableDefaultFormatExport(bool enable);
        int GetCountColumnByDevice(Device device);

        bool IsGridADevicesBaseGridOrDatasourceIsPartslistItem();
    }
}
