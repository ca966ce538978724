/*
 * Declares the presenter that gets devices for a token. The Guid argument is nullable, so a call
 * may pass no token.
 */
using System;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IShowDevicesForTokenPresenter : IPresenter<IShowDevicesForTokenView>
    {
        #region Methods

        void GetDevicesForToken(Guid? tokenGuid);

        #endregion
    }
}
