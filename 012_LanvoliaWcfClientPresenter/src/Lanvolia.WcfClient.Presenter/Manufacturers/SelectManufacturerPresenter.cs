/*
 * Shows the cached manufacturer list for picking entries and, when OK is clicked, publishes the
 * picked ones on the session event aggregator. An optional SelectManufacturerParameter sets the
 * grid's selection mode and one manufacturer Id to leave out of the list.
 */
namespace Lanvolia.WcfClient.Presenter.Manufacturers
{
    #region

    using System.Collections.Generic;
    using System.Linq;

    using Lanvolia.WcfClient.Business.Interfaces;
    using Lanvolia.WcfClient.Common.Entities.Manufacturers;
    using Lanvolia.WcfClient.Common.Events.Manufacturers;
    using Lanvolia.WcfClient.Common.Interfaces;
    using Lanvolia.WcfClient.Common.Parameters;
    using Lanvolia.WcfClient.Presenter.Common;
    using Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers;

    using Microsoft.Practices.Prism.Events;

    #endregion

    public class SelectManufacturerPresenter : SessionPresenter<ISelectManufacturerView>, ISelectManufacturerPresenter
    {
        #region Fields

        private readonly IManufacturerService _service;

        /// <summary>
        /// Id to hide from the list, or null for none. It is set only when a
        /// SelectManufacturerParameter is given; otherwise it keeps its earlier value.
        /// </summary>
        private int? _notAllowedManufacturedId;

        #endregion

        #region Constructors and Destructors

        public SelectManufacturerPresenter(IApplicationContextProvider applicationContextProvider, IShowMessage showMessage, IManufacturerService service)
            : base(applicationContextProvider, showMessage)
        {
            this._service = service;

            this._service = service;
        }

        #endregion

        #region Public Methods and Operators

        public void OkButtonClicked()
        {
            // Publishes whatever the view reports as selected; nothing is filtered or checked
            // here.
            this.SessionEventAggregator.GetEvent<ManufacturersSelectedEvent>().Publish(this.View.SelectedManufacturers);
        }

        public override void OnViewLoaded()
        {
            var parameter = this.Parameter as SelectManufacturerParameter;
            if (parameter != null)
            {
                this.View.ShellSelectionMode = parameter.GridSelectionMode;
                this._notAllowedManufacturedId = parameter.NotAllowedManufacturedId;
            }

            var allManufacturers = this._service.GetAllManufacturersFromCache();

            // With an excluded Id of 5, every manufacturer whose Id is 5 is dropped, while ones
            // with a null Id stay, because null != 5 is true for nullable ints. The filtered
            // result is copied into a new list, whereas without an exclusion the cache's list is
            // assigned as returned.
            if (this._notAllowedManufacturedId != null)
            {
                var displayedManufacturers = new List<Manufacturer>();
                displayedManufacturers.AddRange(allManufacturers.Where(manufacturer => manufacturer.Id != this._notAllowedManufacturedId));
                this.View.Manufacturers = displayedManufacturers;
            }
            else
            {
                this.View.Manufacturers = allManufacturers;
            }

            base.OnViewLoaded();
        }

        #endregion
    }
}
