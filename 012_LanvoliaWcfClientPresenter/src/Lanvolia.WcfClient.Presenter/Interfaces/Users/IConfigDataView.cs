using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Language;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Users
{
    /// <summary>
    ///     Interface for the config data view. The view communicates to the presenter only thru the members
    ///     of this interface.
    /// </summary>
    public interface IConfigDataView : IView
    {
        /// <summary>
        /// AvailableDataLanguages is write-only. The chosen language is read back as the string
        /// ValueDataLanguage, not as a Language.
        /// </summary>
        List<Language> AvailableDataLanguages { set; }

        ContactData ContactData { get; set; }

        bool ValueCheckOpenTasks { get; set; }

        /// <summary>
        /// Colour style and GUI language are plain strings, so the types give no check on their
        /// values.
        /// </summary>
        string ValueColorStyle { get; set; }

        string ValueDataLanguage { get; set; }

        string ValueGuiLanguage { get; set; }

        bool ValueHideTooltip { get; set; }

        bool ValueShowIdsAtClientGui { get; set; }
        
        bool ValueReceiveNewsletter { get; set; }

        void EnableEditContactData(bool value);

        void SetManufacturers(IEnumerable<Manufacturer> manufacturer);
    }
}
