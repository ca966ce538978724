using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Users
{
    /// <summary>
    ///     This interface declares the members of the presenter that the view can invoke. This is an extended version of
    ///     the MVP pattern known as Passive View
    ///     http://martinfowler.com/eaaDev/uiArchs.html). Whether to adhere to a strictly clean MVP approach or opt for
    ///     some pragmatism trading this purity for simplicity is up to the developer/architect.
    ///     For simplicity sake we have gone for non-strict MVP.
    /// </summary>
    public interface IOnlineUsersPresenter : IPresenter<IOnlineUsersView>
    {
        // command methods defined by the presenter interface
        void SelectedUserChanged(OnlineOrOfflineUser selectedOnlineUser);

        /// <summary>
        /// Only this filter takes a flag, which decides whether deactivated users are included. The
        /// other two filters take no argument.
        /// </summary>
        void ShowAllUser(bool showDeactivatedUser);

        void ShowUserFromOwnDomain();

        void ShowOnlyOnlineUser();

        void ShowPersonWithContactDataView();

        /// <summary>
        /// Returns a sequence, so callers get every match, which may be none or several.
        /// </summary>
        IEnumerable<Manufacturer> GetManufacturerById(int manufacturerId);

        void ShowUserInAdministrationView();

        void SendEmail();

        /// <summary>
        /// The element is passed as object, so its type is not checked at compile time.
        /// </summary>
        void SetContextualElement(object contextualElement);
    }
}
