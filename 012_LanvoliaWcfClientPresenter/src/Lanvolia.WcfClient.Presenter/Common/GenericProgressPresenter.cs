/*
 * Runs a series of actions in the background while the view shows progress. OnViewLoaded fills the
 * view's counters and caption from a GenericProgressParameter and sets the remaining count to the
 * size of its ActionList. StartProcessingActions then runs the given actions one at a time and
 * closes the view once that count reaches zero or StopProcessingActions has set the cancel flag.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Presenter.Common
{
    public class GenericProgressPresenter : SessionPresenter<IGenericProgressView>, IGenericProgressPresenter
    {
        private bool _cancelProcessing;
        /// <summary>
        /// Counts down from ActionList.Count, and the view closes when it reaches zero.
        /// </summary>
        private int _remainingActionsToProcess;

        public GenericProgressPresenter(IApplicationContextProvider applicationContextProvider, IShowMessage showMessage) : base(applicationContextProvider, showMessage)
        {
        }

        public override void OnViewLoaded()
        {
            base.OnViewLoaded();

            if(!(Parameter is GenericProgressParameter genericProgressParameter))
                return;

            View.NumberOfActionsToExecute = _remainingActionsToProcess = genericProgressParameter.ActionList.Count;
            View.PacketSizePerAction = genericProgressParameter.PacketSizePerAction;
            View.TotalNumberOfItems = genericProgressParameter.TotalNumberOfItems;
            View.ObjectTypeName = genericProgressParameter.ObjectTypeName;
            View.FormCaption = genericProgressParameter.ViewCaption;
        }

        public async void StartProcessingActions(IEnumerable<Action> actions)
        {
            foreach (var action in actions)
            {
                // Each action runs on the thread pool while the await keeps the UI responsive; the
                // next one starts only after this one ends, so they run in order.
                await Task.Run(() =>
                { 
                    action();
                });

                View.IncrementProgressBarByOneStepAndUpdateLabel();
                _remainingActionsToProcess--;

                // Cancel is checked only after an action finishes, so the running action is not
                // interrupted. With an empty sequence the loop body never runs and the view is not
                // closed here.
                if (_remainingActionsToProcess == 0 || _cancelProcessing)
                {
                    View.Close();
                    break;
                }
            }
        }

        public void StopProcessingActions()
        {
            _cancelProcessing = true;
        }
    }
}
