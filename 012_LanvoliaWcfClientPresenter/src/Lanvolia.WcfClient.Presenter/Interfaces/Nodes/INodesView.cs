/*
 * Declares the nodes shell view: it holds the current Node and the shown tab name, sets the
 * structure tree width, switches detail views, loads tabs and navigates by node id.
 */
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface INodesView : IView
    {
        string CurrentShownTabPage { get; }
        Node Node { get; set; }

        void SetStructureTreeWidth(int width);
        void ChangeDetailView(string viewName);
        void LoadApprovedDevicesTab();
        void NavigateToNodeById(int nodeId);
        void SetRtfExistInformation(bool value);
        /// <summary>
        /// Each SetTab method takes separate enabled and visible flags, so a tab can be shown yet
        /// disabled.
        /// </summary>
        void SetTabNodeDeviceLinks(bool enabled, bool visible);
        void SetTabNodeDocuments(bool enabled, bool visible);
        void SetTabNodeLinkedMfl(bool enabled, bool visible);
        void SetTabNodePartsLists(bool enabled, bool visible);
        void SetTabNodeRtfs(bool enabled, bool visible);
        void SetTabNodeUserRights(bool enabled, bool visible);
        void SetTabStoredApprovedDevices(bool enabled, bool visible);
        void SetTabToken(bool enabled, bool visible);
        /// <summary>
        /// The caption text follows the NodeType passed in.
        /// </summary>
        void SetApprovedDevicesTabCaptionbyNodeType(NodeType nodeType);
        void LoadPartsListsTab();
        void SetTabOemSpecificFields(bool enabled, bool visible);
        void SetTabManufacturerSpecificFields(bool enabled, bool visible);
        void LoadLinkedMflsTab();
    }
}
