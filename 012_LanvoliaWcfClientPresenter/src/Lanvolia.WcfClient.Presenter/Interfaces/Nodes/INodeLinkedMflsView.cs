/*
 * Declares the linked Mfls view: a settable NodeNodeLink list with one selected entry, button
 * toggles, moves to an entry by link or by id, and messages for an existing link and delete
 * confirmation.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.NodeLinks;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface INodeLinkedMflsView : IView
    {
        IList<NodeNodeLink> LinkList { get; set; }
        NodeNodeLink SelectedMfl { get; }

        void EnableAddMflButton(bool isEnabled);
        void CheckEditModeButton(bool check);
        void EnableDeleteMflButton(bool isEnabled);
        void EnableEditModeButton(bool enable);
        void EnableGotoMflButton(bool enable);
        void MoveToMflByNodeNodeLink(NodeNodeLink value);
        void ShowLinkAlreadyExistsErrorMessage();
        bool AskIfNodeNodeLinksShouldReallyBeDeleted();
        void EnableDetailViewButton(bool enable);
        /// <summary>
        /// Returns a list of the selected links, while SelectedMfl yields a single one.
        /// </summary>
        IList<NodeNodeLink> GetAllSelectedNodeNodeLinks();
        void MoveToMflById(int mflId);
    }
}
