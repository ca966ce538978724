/*
 * Edits one catalog article property definition in a detail view. On load it takes the definition
 * from the navigation parameter through GetClone, binds that object to the view, and reads the
 * edit-mode flags. Edit, change and save actions all refresh the buttons through
 * UpdateViewButtons. A save sends the bound definition to the catalog service, switches both the
 * view and the public property to the returned object, and publishes it on the session event
 * aggregator. Whether or not anything was saved, a successful call then reloads all property
 * definitions and re-registers type description providers for the application's languages.
 */
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Extensions;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.TypeDescriptors;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces;

namespace Lanvolia.WcfClient.Presenter.Manufacturers
{
  public class CatalogArticlePropertyDefinitionDetailPresenter : SessionPresenter<ICatalogArticlePropertyDefinitionDetailView>, ICatalogArticlePropertyDefinitionDetailPresenter
  {
    private readonly IApplicationContextProvider _applicationContextProvider;
    private readonly IManufacturerCatalogService _manufacturerCatalogService;
    /// <summary>
    /// Never acts on its own: UpdateViewButtons combines it with _allowSwitchEditMode, so edit mode
    /// does nothing while switching is not allowed.
    /// </summary>
    private bool _editMode;
    
    private bool _allowSwitchEditMode;
    
    public CatalogArticlePropertyDefinitionDetailPresenter(IApplicationContextProvider applicationContextProvider,IManufacturerCatalogService manufacturerCatalogService, IShowMessage showMessage):base(applicationContextProvider,showMessage)
    {
      _applicationContextProvider = applicationContextProvider;
      _manufacturerCatalogService = manufacturerCatalogService;
    }

    public Lanvolia.WcfClient.Common.Entities.CatalogArticles.CatalogArticlePropertyDefinition CatalogArticlePropertyDefinition { get; private set; }

    public bool DataChanged { get; private set; }

    public override void OnViewLoaded()
    {
      CatalogArticlePropertyDefinitionDetailParameter parameter = Parameter as CatalogArticlePropertyDefinitionDetailParameter;

      if (parameter != null)
      {
        _editMode = parameter.EditMode;

        // The view and this property share the object returned by GetClone rather than the
        // parameter's own instance.
        CatalogArticlePropertyDefinition = parameter.CatalogArticlePropertyDefinition.GetClone();
        View.CatalogArticlePropertyDefinition = CatalogArticlePropertyDefinition;
        _allowSwitchEditMode = parameter.AllowSwitchEditMode;
      }

      // Without a matching parameter all flags stay false, so every button comes up disabled or
      // unchecked.
      UpdateViewButtons();

      base.OnViewLoaded();
    }

    public void MarkDataAsChanged()
    {
      DataChanged = true;
      UpdateViewButtons();
    }

    public void ChangeEditMode(bool enable)
    {
      _editMode = enable;
      UpdateViewButtons();
    }

    /// <summary>
    /// Returns false only when mandatory fields are missing or the service reports a duplicate key
    /// name or property name. When nothing changed, it skips the save but still runs the reload
    /// below and returns true.
    /// </summary>
    public bool SaveChanges()
    {
      if (DataChanged)
      {
        // Checked before the service call, so an incomplete definition is never sent.
        if (!View.AreMandatoryFieldsSet())
        {
          UpdateViewButtons();
          View.ShowMandatoryFieldsAreMissingMessage();
          return false;
        }
        try
        {
          var newCatalogArticlePropertyDefinition = _manufacturerCatalogService.SaveCatalogArticlePropertyDefinition(CatalogArticlePropertyDefinition);
          // Both references move to the object the service returns, so a later save sends the
          // server's version and not the edited copy.
          View.CatalogArticlePropertyDefinition = newCatalogArticlePropertyDefinition;
          this.CatalogArticlePropertyDefinition = newCatalogArticlePropertyDefinition;
          View.RefreshGrid();
          View.TriggerContextualItemChangedEvent();
          SessionEventAggregator.GetEvent<Lanvolia.WcfClient.Common.Events.CatalogArticles.CatalogArticlePropertyDefinitionSavedEvent>().Publish(newCatalogArticlePropertyDefinition);

          // Cleared only after the save and publish succeed. On either duplicate-name exception it
          // stays true, so the save buttons remain available for a retry.
          DataChanged = false;

          UpdateViewButtons();
        }
        catch (CatalogArticlePropertyDefinitionKeyNameAlreadyExistsException)
        {
          View.ShowCatalogArticlePropertyDefinitionKeyNameAlreadyExistsMessage();
          return false;
        }
        catch (CatalogArticlePropertyDefinitionPropertyNameAlreadyExistsException)
        {
          View.ShowCatalogArticlePropertyDefinitionPropertyNameAlreadyExistsMessage();
          return false;
        }
      }

      // Reached only on the paths that return true, so definitions and type descriptors are
      // refreshed after every save and after every no-change call.
      Lanvolia.WcfClient.Common.Entities.CatalogArticles.CatalogArticlePropertyDefinitionSetup.InitCatalogArticlePropertyDefinitions(_manufacturerCatalogService.GetAllArticlePropertyDefinitions());

      TypeDescriptionProviderRegistration.Register(_applicationContextProvider.Languages);
      
      return true;
    }

    public void CloseView()
    {
      View.Close();
    }

    /// <summary>
    /// Example: _editMode true with _allowSwitchEditMode false gives an unchecked toggle, a
    /// read-only grid and a disabled toggle button. Save buttons need DataChanged and complete
    /// mandatory fields.
    /// </summary>
    private void UpdateViewButtons()
    {
      View.CheckEditModeButton(_editMode && _allowSwitchEditMode);
      View.EnableGridEditMode(_editMode&& _allowSwitchEditMode);
      View.EnableEditModeButton(_allowSwitchEditMode);
      View.EnableSaveButtons(DataChanged && View.AreMandatoryFieldsSet());
    }
  }
}
