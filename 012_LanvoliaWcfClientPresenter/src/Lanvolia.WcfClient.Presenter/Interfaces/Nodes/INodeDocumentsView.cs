/*
 * Declares the node documents view: a settable list of NodeDocument items, button toggles, a file
 * chooser, a delete confirmation, and messages for file size and download errors.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface INodeDocumentsView : IView
    {
        #region Properties

        IList<NodeDocument> Documents { get; set; }

        #endregion

        #region Methods

        void EnableAddButton(bool enable);

        void CheckRibbonButtonEditMode(bool value);

        void EnableDeleteButton(bool enable);

        void EnableRibbonButtonEditMode(bool value);

        void MoveToDocument(NodeDocument document);

        /// <summary>
        /// Returns the chosen file path as a string, with the dialog starting at initialDirectory.
        /// </summary>
        string SelectDocumentFile(string initialDirectory); 
        void EnableShowDocumentButton(bool enable);
        /// <summary>
        /// mb is an integer size in megabytes for the message text.
        /// </summary>
        void ShowFileToBigErrorMessage(int mb);

    	void SetHelpTopic(string additionalString);

    	/// <summary>
    	/// Receives the document name and returns the user's bool answer.
    	/// </summary>
    	bool AskIfDocumentShouldReallyBeDeleted(string documentName);
	    void EnableDocumentDetailButton(bool enable);
	    string GetDownloadErrorMessage();
	    #endregion
	}
}
