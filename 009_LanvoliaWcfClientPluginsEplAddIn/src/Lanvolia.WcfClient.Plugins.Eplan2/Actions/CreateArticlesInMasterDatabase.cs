/*
 * Lets the user pick devices on the LANVOLIA server and writes each one as a part into an EPLAN
 * parts database, then summarizes the outcome. The EPLAN entry point passes InternalExecute to the
 * base class's Execute. InternalExecute opens the parts database, creates an ArticlesCreationLog
 * and hands both to the public Execute overload. That overload connects, gets the selection,
 * resolves manufacturer short names once, then creates the parts inside a cancellable progress
 * bar. The log is passed on to the helpers, and this code sets its Started and Cancelled flags. A
 * summary is shown only when the log was marked started.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Lanvolia.WcfClient.Plugins.Common;

using Eplan.EplApi.ApplicationFramework;
using Eplan.EplApi.Base;
using Eplan.EplApi.MasterData;
using Lanvolia.WcfClient.Plugins.Eplan2.Data;
using Lanvolia.WcfClient.Plugins.Eplan2.EplAddin;
using Lanvolia.WcfClient.Plugins.Eplan2.Properties;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.Plugins.Eplan2.Actions
{
    /// <summary>
    /// The MEF export makes this class available to any composition that imports IEplAction.
    /// </summary>
    [Export(typeof(IEplAction))]
    class CreateArticlesInMasterDatabase : ActionBase<CreateArticlesInMasterDatabase>, IEplAction
    {
        #region properties

        public static string Description { get { return Resources.CreateArticlesInMasterDatabase_Description; } }

        public static string MenuCaption { get { return Resources.CreateArticlesInMasterDatabase_MenuCaption; } }

        #endregion

        #region public methods

        public override bool Execute(ActionCallingContext ctx)
        {
            // The base class's Execute receives InternalExecute as a delegate, and this action
            // returns whatever that call returns.
            return Execute(InternalExecute);
        }

        /// <summary>
        /// Returns the part created for the last device processed, or the last one before a cancel.
        /// Returns null when the connection fails or nothing is selected. log is optional: the
        /// writes in this method are null-guarded, and log is also handed to
        /// GetManufacturerShortNames and CreatePart.
        /// </summary>
        public MDPart Execute(MDPartsDatabase partsDatabase, ArticlesCreationLog log = null)
        {
            var lanvoliaService = new LanvoliaService();

            // Connect to LANVOLIA server
            if (!lanvoliaService.ConnectToLanvoliaClient())
                return null;

            // Select existing devices in the LANVOLIA server
            var nodeId = EplanHelper.GetCurrentLanvoliaNodeId();
            IList<ComposedDeviceDto> selectedDevices = null;
            // selectedDevices is filled by the callback given to Dialogs.Connected.Run, not by a
            // direct assignment.
            Dialogs.Connected.Run(
            () => selectedDevices = lanvoliaService.SelectDevices(nodeId: nodeId));
            // An empty selection returns before the progress bar opens and before log.Started is
            // set, so InternalExecute shows no summary.
            if (!selectedDevices.Any())
                return null;

            MDPart result = null;

            // Use an EPLAN progress bar here because a MasterDataExchangeCallback usually would block the user from
            // doing anything else in EPLAN (e.g. saving the project) for a while
            using (var progress = new Progress("SimpleProgress"))
            {
                progress.SetTitle(Resources.CreateArticles_CreatingParts);
                // One step per device, matched by the single Step(1) call per loop pass.
                progress.SetNeededSteps(selectedDevices.Count);
                progress.SetAllowCancel(true);
                // The user may cancel, but is asked to confirm first.
                progress.SetAskOnCancel(true);
                progress.ShowImmediately();
                
                // Started is set only after connecting and selecting have succeeded, which is what
                // InternalExecute checks before showing the message box.
                if(log != null)
                    log.Started = true;

                // determine the short manufacturer names used in the parts database by asking the user
                progress.SetActionText(string.Format(Resources.CreateArticles_GettingManufacturers));
                // Short names are resolved once for the whole selection and then applied to each
                // device inside the loop.
                var manufacturersShortNames = lanvoliaService.GetManufacturerShortNames(selectedDevices, partsDatabase, log);

                int identNumberPropertyId = lanvoliaService.GetIdentNumberPropertyId(nodeId);
                int count = selectedDevices.Count();
                // cpt is pre-incremented in the progress text, so 3 devices show as 1 of 3, 2 of
                // 3, 3 of 3.
                int cpt = 0;

                // create the parts
                foreach (var device in selectedDevices)
                {
                    var lanvoliaDevice = lanvoliaService.CreateLanvoliaDevice(device, null, identNumberPropertyId);
                    lanvoliaDevice.SetShortManufacturerName(manufacturersShortNames);
                    string partNumber = lanvoliaDevice.GetPartNumber();
                    progress.SetActionText(string.Format(Resources.CreateArticles_CreatingPart, partNumber, ++cpt, count));
                    // result is overwritten on each pass, so only the last created part is
                    // returned.
                    result = EplanHelper.CreatePart(partsDatabase, lanvoliaDevice, partNumber, log);
                    progress.Step(1); // must be called after every added item (or at least from time to time) to update ui
                    // Cancel is checked only after the current device has been created and
                    // stepped, so that device is kept. The break leaves the using block, which
                    // disposes the progress bar.
                    if (progress.Canceled())
                    {
                        if (log != null)
                        {
                            log.Cancelled = true;
                        }
                        break;
                    }
                }
            }

            return result;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Builds the summary: a cancelled or success header, a blank line, one line per nonzero
        /// counter, then the show-details question. Answering Yes opens the detailed log.
        /// </summary>
        private static void DisplayMessageBox(ArticlesCreationLog log)
        {
            string msg = log.Cancelled ? Resources.Msg_CreateArticlesInMasterDatabase_Cancelled : Resources.Msg_CreateArticlesInMasterDatabase_Success;
            msg += Environment.NewLine + Environment.NewLine;
            if (log.Created > 0)
            {
                msg += string.Format(Resources.Msg_CreateArticlesInMasterDatabase_CreatedCount, log.Created) + Environment.NewLine;
            }
            if (log.AlreadyExisting > 0)
            {
                msg += string.Format(Resources.Msg_CreateArticlesInMasterDatabase_AlreadyExistingCount, log.AlreadyExisting) + Environment.NewLine;
            }
            if (log.Updated > 0)
            {
                msg += string.Format(Resources.Msg_CreateArticlesInMasterDatabase_UpdatedCount, log.Updated) + Environment.NewLine;
            }
            if (log.MissingManufacturers > 0)
            {
                msg += string.Format(Resources.Msg_CreateArticlesInMasterDatabase_MissingManufacturersCount, log.MissingManufacturers) + Environment.NewLine;
            }
            // Ensures a blank line before the question. With no nonzero counters the text already
            // ends in two newlines and nothing is added. After a counter line it ends in one
            // newline, so one more is appended.
            if (!msg.EndsWith(Environment.NewLine + Environment.NewLine))
            {
                msg += Environment.NewLine;
            }
            msg += Resources.Msg_CreateArticlesInMasterDatabase_ShowDetails;
            if (MessageBoxL.Show(msg, Addin.Title, MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
            {
                DisplayDetailedInformation(log);
            }
        }

        /// <summary>
        /// The summary is appended to log.Text itself, so the log keeps these lines. The whole text
        /// is then shown through NotepadHelper.
        /// </summary>
        private static void DisplayDetailedInformation(ArticlesCreationLog log)
        {
            log.Text.AppendLine();
            log.Text.AppendLine(Resources.Msg_CreateArticlesInMasterDatabase_Summary);
            if (log.Created > 0)
            {
                log.Text.AppendLine(string.Format(Resources.Msg_CreateArticlesInMasterDatabase_CreatedCount, log.Created));
            }
            if (log.AlreadyExisting > 0)
            {
                log.Text.AppendLine(string.Format(Resources.Msg_CreateArticlesInMasterDatabase_AlreadyExistingCount, log.AlreadyExisting));
            }
            if (log.Updated > 0)
            {
                log.Text.AppendLine(string.Format(Resources.Msg_CreateArticlesInMasterDatabase_UpdatedCount, log.Updated));
            }
            if (log.MissingManufacturers > 0)
            {
                log.Text.AppendLine(string.Format(Resources.Msg_CreateArticlesInMasterDatabase_MissingManufacturersCount, log.MissingManufacturers));
            }
            NotepadHelper.ShowMessage(log.Text.ToString(), Addin.Title);
        }

        #endregion

        /// <summary>
        /// Returns true on every path, whatever happened during creation.
        /// </summary>
        private bool InternalExecute()
        {
            // create the creation log
            var log = new ArticlesCreationLog();
            // The parts database is disposed before any message box appears.
            using (var partsDatabase = new MDPartsManagement().OpenDatabase())
            {
                // start create the aticles
                Execute(partsDatabase, log);
            }
            // Started stays false when the connection failed or nothing was selected, and then no
            // summary is shown.
            if(log.Started)
                DisplayMessageBox(log);

            // End of the action
            return true;
        }
    }
}
