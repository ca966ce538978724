/*
 * View contract for manufacturer documents: a replaceable document list, button toggles,
 * navigation to a document, a file picker, a message taking an int, a deletion prompt and a
 * download error text. SelectDocumentFile takes the starting directory and returns the chosen file
 * as a string.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers
{
    #region

    #endregion

    public interface IManufacturerDocumentsView : IView
    {
        IList<ManufacturerDocument> Documents { get; set; }

        void EnableAddDocumentButton(bool enable);

        void CheckEditModeButton(bool value);

        void EnableDeleteDocumentButton(bool enable);

        void EnableEditModeButton(bool value);

        void MoveToDocument(ManufacturerDocument document);

        string SelectDocumentFile(string initialDirectory);

        void EnableShowDocumentButton(bool enable);

        void ShowFileToBigErrorMessage(int mb);

        bool AskIfDocumentShouldReallyBeDeleted(string documentName);
        string GetDownloadErrorMessage();
    }
}
