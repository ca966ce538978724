/*
 * Presenter for a generic grid. It supplies default and current user settings, registers for
 * session events, checks contact-data read permission, and opens export, field-chooser and filter
 * dialogs, each given the grid as an object.
 */
using Lanvolia.WcfClient.Common.Entities.Settings;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IBaseGridPresenter : IPresenter<IBaseGridView>
    {
        UserSetting GetDefaultUserSettings();
        UserSetting GetUserSettings();
        void RegisterEventForSessionEventAggregator();

        void ShowExcelExport(object grid);

        void ShowFieldChooser(object grid);

        bool CurrentUserHasPermissionToReadContactData();

        void ShowXmlExport(object grid);

        void ShowExtendedFilter(object grid);
    }
}
