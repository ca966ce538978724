/*
 * Declares the node list view that INodeListPresenter drives. Besides the node list and the
 * selected node, it has many Enable methods for ribbon, task and favorites buttons, navigation
 * helpers, save dialogs for Bqf export and node import, and message boxes and confirmations for
 * delete, file and import results. Some message texts are read from the view through string
 * members.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface INodeListView : IView
    {
        #region Properties

        IList<Node> Nodes { get; set; }
        Node SelectedNode { get; }
        /// <summary>
        /// These properties return error message strings supplied by the view.
        /// </summary>
        string GetInvalidNodeTypesWereUsedErrorMessage { get; }
        string GetInvalidNodesTemplateErrorMessage { get; }
        #endregion

        #region Methods

        string GetNotAssignableMflsMessage();

        void BqfBtnVisible(bool value);

        /// <summary>
        /// Receives the NodeType values allowed as children and changes button visibility to match.
        /// </summary>
        void ChangeAllowedChildNodeTypesVisibility(NodeType[] allowedNodeTypes);

        void CheckRibbonButtonEditMode(bool check);

        void EnableAddNodeButton(bool value);

        void EnableBqfButton(bool enable);

        void EnableCopyButton(bool enable);

        void EnableCutButton(bool enable);

        void EnablePasteButton(bool enable);

        void EnableBtnPasteWithData(bool enable);

        void EnableDeleteNodeButton(bool enable);

        void EnableShowLogbookButton(bool enable);

        void EnableRibbonButtonEditMode(bool enable);

        void EnableShowPersonButton(bool enable);

        void EnableTaskMflApprovalButton(bool enable);

        void EnableTaskProjectApprovalButton(bool enable);

        void EnableTaskRequestNewDeviceButton(bool enable);

        void EnableTaskRequestPermissionsButton(bool enable);

        /// <summary>
        /// GotoNode takes a Node, while NavigateToNodeById takes an int id.
        /// </summary>
        void GotoNode(Node node);

        void NavigateToNodeById(int nodeId);

        void RefreshGrid();

        void ShowErrorMessageCouldNotSaveFile(string exceptionMessage);

        void ShowMsgBox(string text, string caption);

        /// <summary>
        /// Returns a string, the target chosen in the save dialog for Bqf export.
        /// </summary>
        string ShowSaveAsDialogForBQFExport();

        void VisibleRibbonButtonChangeNodeType(bool value);

        void EnableRibbonButtonChangeNodeType(bool value);

        void SetHelpTopic(string additionalString);

        /// <summary>
        /// Returns the user's bool answer; the variant below also receives usedAt text and a
        /// caption.
        /// </summary>
        bool AskIfNodeShouldReallyBeDeleted(Node node);

        bool AskIfNodeShouldReallyBeDeletedAlthoughItIsStillInUse(string usedAt, string caption);

        void ShowErrorCouldNotDeleteNodeBecauseItIsUsedInActiveTasks();

        void ShowNodeIsStillInUseInOpenTasksAndCannotBeDeletedMessage();

        void EnableNodeDetailButton(bool enable);

        void DisableTasks();

		void EnableMflNavigationControls(bool enable);
        void EnableAddToFavoritesButton(bool enable);
        void EnableDeleteFromFavoritesButton(bool enable);
        void EnableFavoritesFilter(bool enable);
        void DisableFavorites();
        void EnableRibbonButtonOpenNodeInNewWindow(bool enable);

        void EnableAddLogbookEntriesButton(bool enable);
        void EnableFavoritesButtonGroup(bool enable);
        string ShowSaveAsDialogForNodesImport();
        void ShowErrorMessageFileAlreadyInUse();
        void EnableImportStructureNodesButton(bool enable);
        /// <summary>
        /// Receives the number of imported nodes and the number of import entries, for example 8
        /// and 10.
        /// </summary>
        void ShowNumberOfImportedEntriesMessage(int importedNodes, int numberOfImportEntries);
        #endregion
    }
}
