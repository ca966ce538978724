/*
 * Sets up a grid export dialog and does its file work. OnViewLoaded passes the grid, the
 * unique-name flag, the caption, the default-format option and the default file name from an
 * XmlGridExportParameter to the view before calling base.OnViewLoaded. The view then calls SaveXml
 * to write the produced text through IFileWriter, and it reads and updates the last dialog folder
 * kept in the user settings.
 */
using System;
using Lanvolia.WcfClient.Common;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Lanvolia.WcfClient.Presenter.Properties;
using Lanvolia.Common.Helper;

namespace Lanvolia.WcfClient.Presenter.Common
{
    public class XmlExportPresenter : SessionPresenter<IXmlExportView> , IXmlExportPresenter
    {
        private readonly IUserSettings _userSettings;
        private readonly IFileWriter _fileWriter;

        public XmlExportPresenter(IShowMessage showMessage, IUserSettings userSettings, IFileWriter fileWriter, IApplicationContextProvider applicationContextProvider) : base(applicationContextProvider, showMessage)
		{
            _userSettings = userSettings;
		    _fileWriter = fileWriter;
		}


	    public override void OnViewLoaded()
	    {
	        if (Parameter is XmlGridExportParameter xmlGridExportParameter)
	        {
                View.SetGrid(xmlGridExportParameter.GridEx);
                View.CreateUniqueFileName = xmlGridExportParameter.CreateUniqueFileName;
                    
                // A blank caption leaves the view's own caption in place.
                if (!String.IsNullOrWhiteSpace(xmlGridExportParameter.Caption))
                {
                    View.SetCaption(xmlGridExportParameter.Caption);
                }

                View.EnableDefaultFormatExport(xmlGridExportParameter.AllowDefaultExportFormat);
                // A blank default name falls back to the StringResources.LID_LANVOLIAExport text.
                View.DefaultFileName = string.IsNullOrWhiteSpace(xmlGridExportParameter.DefaultFileName) ? 
                    StringResources.LID_LANVOLIAExport : xmlGridExportParameter.DefaultFileName;
	        }
	        base.OnViewLoaded();
        }
            
	    public void SaveXml(string fileName, string xml)
	    {
	        _fileWriter.SaveTextFile( fileName, xml);
        }

        public string GetLastOpenFileDialogPath()
        {
            return _userSettings.LastFileDialogPath;
        }

        public void SetLastOpenFileDialogPath(string directoryName)
        {
            // Persisted right away rather than only changed in memory.
            _userSettings.LastFileDialogPath = directoryName;
            _userSettings.Save();
        }

   
    }
}
