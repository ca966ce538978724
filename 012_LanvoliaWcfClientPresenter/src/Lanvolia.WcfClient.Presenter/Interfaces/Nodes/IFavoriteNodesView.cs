/*
 * Declares the favorites dialog view: the Favorites list and the selected favorite are read-only
 * properties, and the presenter toggles the save, go-to and delete buttons and closes it.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface IFavoriteNodesView : IView
    {
        IList<Node> Favorites { get; }
        Node SelectedFavorite { get; }

        void Close();
        void EnableSaveButtons(bool enable);
        void EnableGoToButton(bool enable);
        void EnableDeleteFavoriteButton(bool enable);
    }
}
