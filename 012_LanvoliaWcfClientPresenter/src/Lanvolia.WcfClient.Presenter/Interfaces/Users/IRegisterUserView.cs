using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Users
{
    /// <summary>
    ///     Interface for the RegisterUserView. The view communicates to the presenter only thru the members
    ///     of this interface.
    /// </summary>
    public interface IRegisterUserView : IView
    {
        /// <summary>
        /// ContactData is read and written as a whole object.
        /// </summary>
        ContactData ContactData { get; set; }

        /// <summary>
        /// IsReadOnly has a getter as well as a setter, so the presenter can query the current
        /// mode.
        /// </summary>
        bool IsReadOnly { get; set; }

        /// <summary>
        /// Fills the manufacturers combo with manufacturers
        /// </summary>
        /// <param name="manufacturer"></param>
        void SetManufacturers(IEnumerable<Manufacturer> manufacturer);

        void ShowUserNameIsNotUniqueError();
    }
}
