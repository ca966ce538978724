/*
 * Edits one manufacturer property definition in a detail view. The view works on a GetClone copy
 * of the parameter's definition, while the presenter keeps the parameter's own instance. Saving
 * sends the view's copy to the manufacturer service, shows the returned object, copies it into the
 * kept instance with CloneTo, and publishes that instance on the injected event aggregator. The
 * changed flag and the edit mode drive the buttons through UpdateViewButtons.
 */
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Business;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Language;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Events.Manufacturers;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers;

namespace Lanvolia.WcfClient.Presenter.Manufacturers
{
  public class ManufacturerPropertyDefinitionDetailPresenter : SessionPresenter<IManufacturerPropertyDefinitionDetailView>, IManufacturerPropertyDefinitionDetailPresenter 
  {
    private readonly IApplicationContextProvider _applicationContextProvider;
    private readonly IEventAggregator _eventAggregator;
    private readonly IManufacturerService _manufacturerService;
    private bool _editMode;
    private bool _allowSwitchEditMode;
    /// <summary>
    /// The parameter's own instance, never bound to the view. After each save it receives the saved
    /// values through CloneTo and is the object that gets published.
    /// </summary>
    private ManufacturerPropertyDefinition _originalManufacturerPropertyDefinition;

    public ManufacturerPropertyDefinitionDetailPresenter(IApplicationContextProvider applicationContextProvider, IEventAggregator eventAggregator, IManufacturerService manufacturerService, IShowMessage showMessage) : base(applicationContextProvider, showMessage)
    {
      _applicationContextProvider = applicationContextProvider;
      _eventAggregator = eventAggregator;
      _manufacturerService = manufacturerService;
    }

    public bool DataChanged { get; set; }

    public override void OnViewLoaded()
    {
      ManufacturerPropertyDefinitionDetailParameter parameter = Parameter as ManufacturerPropertyDefinitionDetailParameter;

      if (parameter != null)
      {
        // The view receives the whole parameter as well as the cloned definition.
        View.Parameter = parameter;

        _originalManufacturerPropertyDefinition = parameter.ManufacturerPropertyDefinition;

        _editMode = parameter.EditMode;
        _allowSwitchEditMode = parameter.AllowSwitchEditMode;

        View.ManufacturerPropertyDefinition = _originalManufacturerPropertyDefinition.GetClone();
      }

      base.OnViewLoaded();

      UpdateViewButtons();
    }

    public void SaveChanges()
    {
      // The view switches to the object returned by the service, replacing the edited copy.
      View.ManufacturerPropertyDefinition = _manufacturerService.SaveManufacturerPropertyDefinition(View.ManufacturerPropertyDefinition);
      
      View.ManufacturerPropertyDefinition.CloneTo(_originalManufacturerPropertyDefinition);

      // Published on the injected _eventAggregator rather than SessionEventAggregator.
      _eventAggregator.GetEvent<ManufacturerPropertyDefinitionSavedEvent>().Publish(_originalManufacturerPropertyDefinition);

      DataChanged = false;

      UpdateViewButtons();

      View.InvokeContextualItemChangedEvent();
    }

    public IEnumerable<Language> GetAvailableLanguages()
    {
      return _applicationContextProvider.Languages;
    }

    public void MarkDataAsChanged()
    {
      DataChanged = true;

      UpdateViewButtons();
    }

    public void CloseView()
    {
      View.Close();
    }

    public void ChangeEditMode(bool enable)
    {
      _editMode = enable;
      UpdateViewButtons();
    }

    /// <summary>
    /// Unlike the toggle button, the edit-mode check and grid editing follow _editMode alone;
    /// _allowSwitchEditMode only enables the toggle button.
    /// </summary>
    private void UpdateViewButtons()
    {
      View.EnableSaveButtons(DataChanged);
      View.CheckEditModeButton(_editMode);
      View.EnableEditModeButton(_allowSwitchEditMode);
      View.EnableGridEditMode(_editMode);
    }
  }
}
