/*
 * Lists catalog articles for the current manufacturer and opens follow-up windows for the selected
 * one. It opens them by publishing a CreateShellRequest on the shared event aggregator, naming the
 * shell and passing a parameter object built from the view's selection. What the opened shell may
 * do is limited by the current user's permissions on View.CurrentManufacturer. Button enabling in
 * UpdateViewButtons is what keeps the show actions from running without a selection or a linked
 * device.
 */
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Devices;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Presenter.Devices
{
  public class CatalogArticleGridPresenter : SessionPresenter<ICatalogArticleGridView>, ICatalogArticleGridPresenter
  {
    private readonly IApplicationContextProvider _applicationContextProvider;
    private readonly IEventAggregator _eventAggregator;

    public CatalogArticleGridPresenter(IApplicationContextProvider applicationContextProvider,
      IShowMessage showMessage,
      IEventAggregator eventAggregator) : base(applicationContextProvider, showMessage)
    {
      _applicationContextProvider = applicationContextProvider;
      _eventAggregator = eventAggregator;
    }

    public IApplicationContextProvider ApplicationContextProvider
    {
      get { return _applicationContextProvider; }
    }

    private bool AllowedToUpdateCatalogArticles
    {
      get
      {
        // Reads View.CurrentManufacturer on every access, so a manufacturer must be set on the
        // view before any detail parameter is built.
        return View.CurrentManufacturer.ManufacturerPermissionsForCurrentUser.Contains(ManufacturerPermissionFunction.UpdateCatalogArticle);
      }
    }

    private bool AllowedToCreateDeviceFromCatalogArticle
    {
      get
      {
        return View.CurrentManufacturer.ManufacturerPermissionsForCurrentUser.Contains(ManufacturerPermissionFunction.AddDevice);
      }
    }

    public override void OnViewLoaded()
    {
      // Buttons are set before the base load runs, so they reflect the selection state from the
      // start.
      UpdateViewButtons();
      base.OnViewLoaded();
    }

    /// <summary>
    /// Reads View.SelectedCatalogArticle without a null check; the details button is enabled only
    /// when a selection exists.
    /// </summary>
    public void ShowCatalogArticleDetailView()
    {
      _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
      {
        SessionId = View.CurrentSessionId,
        ShellName = ShellCreatorNames.CatalogArticleDetails,
        Parameter = CreateCatalogArticleDetailParameterToEditCatalogArticle(View.SelectedCatalogArticle)
      });
    }

    public void ShowDeviceForCatalogArticle()
    {
      // An article with no linked device does nothing here instead of opening an empty device
      // shell.
      if (!View.SelectedCatalogArticle.DeviceId.HasValue)
      {
        return;
      }

      _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
      {
        SessionId = View.CurrentSessionId,
        ShellName = ShellCreatorNames.DeviceDetailShell,
        Parameter = CreateDeviceDetailParameter()
      });
    }

    public void UpdateViewButtons()
    {
      // The && short-circuits, so DeviceId is read only when a selection exists and a null
      // selection disables both buttons.
      var available = View.SelectedCatalogArticle != null;
      View.EnableShowDeviceForCatalogArticleButton(available && View.SelectedCatalogArticle.DeviceId.HasValue);
      View.EnableCatalogArticleDetailsButton(available);
    }

    #region view parameters

    /// <summary>
    /// Reads DeviceId.Value, so it relies on the HasValue guard in ShowDeviceForCatalogArticle.
    /// </summary>
    private DeviceDetailParameter CreateDeviceDetailParameter()
    {
      return new DeviceDetailParameter
      {
        CallingForm = View.ParentFormOrSelf,
        DeviceIdToLoad = View.SelectedCatalogArticle.DeviceId.Value,
        ReadOnly = false,
        IsNewDevice = false,
        EnableEditMode = EditMode
      };
    }

    /// <summary>
    /// Edit mode is granted only when both the presenter is in EditMode and the user holds
    /// UpdateCatalogArticle. For example, EditMode true without that permission opens read-only
    /// with switching disabled. An article without an Id gets an empty list, while a saved one is
    /// wrapped as a one-item list.
    /// </summary>
    private IViewParameter CreateCatalogArticleDetailParameterToEditCatalogArticle(CatalogArticle catalogArticle)
    {
      return new CatalogArticleDetailParameter
      {
        CallingForm = View.ParentFormOrSelf,
        CatalogArticle = catalogArticle,
        EditMode = EditMode && AllowedToUpdateCatalogArticles,
        AllowSwitchEditMode = AllowedToUpdateCatalogArticles,
        IsAllowedToCreateDeviceFromCatalogArticle = AllowedToCreateDeviceFromCatalogArticle,
        CatalogArticleList = catalogArticle.Id.HasValue ? catalogArticle.AsList() : new List<CatalogArticle>()
      };
    }

    #endregion
  }
}
