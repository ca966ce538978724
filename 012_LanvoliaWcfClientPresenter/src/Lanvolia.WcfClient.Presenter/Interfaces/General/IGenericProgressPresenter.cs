using System;
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IGenericProgressPresenter : IPresenter<IGenericProgressView>
    {
        #region Methods

        /// <summary>
        /// Divides the complete dataset into smaller ones and processes them.
        /// </summary>
        /// <param name="actions">The actions to deal with.</param>
        void StartProcessingActions(IEnumerable<Action> actions);

        /// <summary>
        /// Counterpart to StartProcessingActions for the actions handed over there.
        /// </summary>
        void StopProcessingActions();

        #endregion
    }
}
