/*
 * Declares the job viewer view. It holds the Job list, get-only toggle states for all, all-mine
 * and actual, and an optional date range. It also has button switches, a download error text and
 * admin hiding.
 */
using System;
using System.Collections.Generic;

using Lanvolia.WcfClient.Common.Entities.Jobs;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Jobs
{
    public interface IJobViewerView : IView
    {
        #region Properties

        IList<Job> Jobs { get; set; }

        bool IsAllButtonChecked { get; }

        bool IsAllMineButtonChecked { get; }

        bool IsActualButtonChecked { get; }

        /// <summary>
        /// FromDate and ToDate are nullable, so either end of the range may be absent.
        /// </summary>
        DateTime? FromDate { get; }

        DateTime? ToDate { get; }

        #endregion

        #region Methods

        void EnableGotoButton(bool isEnabled);

        void EnableCancelJobButton(bool isEnabled);

        void EnableRetreiveResultButton(bool isEnabled);

        string GetDownloadErrorMessage();

        /// <summary>
        /// Each of these clears one of the three toggles that the get-only properties above report.
        /// </summary>
        void UnselectAllMineButton();

        void UnselectActualButton();

        void UnselectAllButton();

        void HideAdminUI();

        void SelectFirstJob();
        #endregion
    }
}
