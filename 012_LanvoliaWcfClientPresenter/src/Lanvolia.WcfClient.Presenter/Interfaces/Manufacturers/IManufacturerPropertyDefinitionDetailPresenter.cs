/*
 * Presenter contract for editing one property definition, with a settable DataChanged flag beside
 * MarkDataAsChanged, commands to save, close and switch edit mode, and a language list query.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Language;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Manufacturers
{
    public interface IManufacturerPropertyDefinitionDetailPresenter : IPresenter<IManufacturerPropertyDefinitionDetailView>
    {
        bool DataChanged { get; set; }

        void CloseView();

        void ChangeEditMode(bool enable);

        void SaveChanges();

        IEnumerable<Language> GetAvailableLanguages();

        void MarkDataAsChanged();
    }
}
