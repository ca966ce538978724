/*
 * Declares a view that exposes the selected Node as read-only and a settable tooltip hide flag,
 * and can be told to show a node tooltip or react to a data language change.
 */
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface ICtlNodesView : IView
    {
        #region Properties

        bool HideToolTip { get; set; }
        Node SelectedNode { get; }

        #endregion

        #region Methods

        void DataLanguageChanged();
        void ShowNodeTooltip();
        #endregion
    }
}
