/*
 * View for a generic grid, with export captions, default file name, layout names, a row count, an
 * export toggle, and a language-change hook.
 */
namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IBaseGridView : IView
    {
        string ExcelExportCaption { get; set; }
        string ExportDefaultFileName { get; set; }
        string GridLayoutGridName { get; set; }
        string GridLayoutViewName { get; set; }
        string XmlExportCaption { get; }
        bool AllowStandardExport { get; set; }
        int DatasetCount { get; }
        void DataLanguageChanged();

        void EnableExportButtons(bool value);

        bool GridIsDevicesBaseGrid();
    }
}
