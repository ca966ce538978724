/*
 * Shows the items of a single parts list. On load, the parts list is taken from the
 * ShowPartsListItemsForPartsListParameter, handed to the view, kept in a field and its items are
 * fetched at once. The service query and whether items are resolved are chosen from the view's
 * display modes at the moment of fetching. A filter change clears the shown items rather than
 * reloading them. A read-only detail view can be opened for the same parts list.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.PartsLists;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Interfaces.Partslist;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Properties;

namespace Lanvolia.WcfClient.Presenter.PartsLists
{
    // ReSharper disable once ClassNeverInstantiated.Global
    internal class ShowItemsForPartsListPresenter :
        SessionPresenter<IShowItemsForPartsListView>,
        IShowItemsForPartsListPresenter
    {
        private readonly IPartsListService _partsListService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Set in OnViewLoaded and reused by GetPartsListItems and ShowPartsListDetailView, so both
        /// act on the list the opener passed in.
        /// </summary>
        private PartsList _partsList;

        /// <summary>
        /// Instanziiert ein neues Objekt der Klasse <see cref="ShowItemsForPartsListPresenter"/>.
        /// </summary>
        /// <param name="partsListService">Der Service für Stücklisten.</param>
        /// <param name="applicationContextProvider">Der Provider für den Applicationcontext.</param>
        /// <param name="showMessage">Über diesen Service können MessageBoxen dargestellt werden.</param>
        /// <param name="eventAggregator">Der EventAggregator.</param>
        public ShowItemsForPartsListPresenter(IPartsListService partsListService, IApplicationContextProvider applicationContextProvider, IShowMessage showMessage, IEventAggregator eventAggregator)
            : base(applicationContextProvider, showMessage)
        {
            _partsListService = partsListService;
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// Wird nach Aufruf der View ausgeführt.
        /// </summary>
        public override void OnViewLoaded()
        {
            // Parameteruebergabe
            ShowPartsListItemsForPartsListParameter partslistItemParameter = Parameter as ShowPartsListItemsForPartsListParameter;

            // Without this parameter nothing is shown or loaded, but the base OnViewLoaded still
            // runs.
            if (partslistItemParameter != null)
            {
                View.Partslist = partslistItemParameter.PartsList;
                _partsList = partslistItemParameter.PartsList;
                GetPartsListItems();
            }

            base.OnViewLoaded();
        }

        /// <summary>
        /// Lädt die PartslistItems für angegebene PartsList.
        /// </summary>
        public void GetPartsListItems()
        {
            try
            {
                // The single parts list is wrapped in a list because the service queries take a
                // collection of parts lists.
                View.PartslistItems = GetPartsListItemsByPartsLists(new List<PartsList> { _partsList });
            }
            catch (QueryReturnsTooManyPartsListItemsException ex)
            {
                // When the service reports too many items, the assignment above never happens, so
                // the view keeps its previous items, and a message with the maximum taken from the
                // exception is shown.
                ShowMessageShell(View.ParentFormOrSelf, string.Format(StringResources.LID_TooManyPartsListItemsInResult, ex.MaximalAmountOfPartsListItems));
            }
        }

        /// <summary> Schließt die View </summary>
        public void CloseView()
        {
            View.Close();
        }

        /// <summary>
        /// Wird nach Änderung (bzw. Nichtänderung) der Checkbox für belegte Positionen in den
        /// Filteroptionen ausgeführt.
        /// </summary>
        public void FilterSelectionChanged()
        {
            // Only clears the shown items; nothing is fetched here, so the grid stays empty until
            // GetPartsListItems runs again.
            View.ClearPartslistItems();
        }

        /// <summary>
        /// Wird aufgerufen beim Klick auf "Zeige Stückliste"
        /// </summary>
        public void ShowPartsListDetailView()
        {
            // EditMode and AllowSwitchEditMode are both false, so the detail presenter skips its
            // node permission check, keeps the edit button disabled and shows a clone of this
            // parts list read-only.
            _eventAggregator.
                GetEvent<CreateShellEvent>().
                Publish(new CreateShellRequest
                {
                    SessionId = View.CurrentSessionId,
                    ShellName = ShellCreatorNames.PartsListDetail,
                    Parameter = new PartsListDetailParameter
                    {
                        CallingForm = View.ParentFormOrSelf,
                        PartsList = _partsList,
                        EditMode = false,
                        AllowSwitchEditMode = false,
                    }
                });
        }

        /// <summary>
        /// Returns an empty list for a null argument. Otherwise the view's representation mode
        /// picks the query: in parts list representation the plain item query is used, in any other
        /// mode the order-list query; both get the view's resolved display flag.
        /// </summary>
        private List<PartsListItem> GetPartsListItemsByPartsLists(List<PartsList> lists)
        {
            List<PartsListItem> partsListItemList = new List<PartsListItem>();

            if (lists != null)
            {
                partsListItemList =
                      View.IsInPartsListRepresentationMode()
                    ? _partsListService.GetPartsListsItemsForPartsLists(lists, View.IsInResolvedDisplayMode()).ToList()
                    : _partsListService.GetPartsListsItemsForPartsListsAsOrderList(lists, View.IsInResolvedDisplayMode()).ToList();
            }

            return partsListItemList;
        }
    }
}
