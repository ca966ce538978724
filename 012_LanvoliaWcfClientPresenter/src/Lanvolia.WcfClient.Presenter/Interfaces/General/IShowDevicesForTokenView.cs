/*
 * Declares the token devices view. It holds the ComposedDevice list and the token's name and
 * description. It has separate messages for an invalid token, a missing token, and an expired or
 * inactive token, plus dropdown filling.
 */
using System;
using System.Collections.Generic;

using Lanvolia.WcfClient.Common.Entities.Devices;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IShowDevicesForTokenView : IView
    {
        #region Properties

        List<ComposedDevice> DeviceList { get; set; }

        string TokenDescription { get; set; }

        string TokenName { get; set; }

        /// <summary>
        /// TokenNr is get-only: the entered number is read from the view, while name and
        /// description are written to it.
        /// </summary>
        string TokenNr { get; }

        #endregion

        #region Methods

        void ShowErrorNotAValidToken();

        void ShowErrorTokenNotExist();

        void ShowTokenIsExpiredOrInactiveMessage();

        /// <summary>
        /// Fills the dropdown from an IList of Guid, while AddTokenToList adds one Guid at a time.
        /// </summary>
        void PopulateTokenDropdown(IList<Guid> tokens);

        void AddTokenToList(Guid tokenGuid);

        #endregion
    }
}
