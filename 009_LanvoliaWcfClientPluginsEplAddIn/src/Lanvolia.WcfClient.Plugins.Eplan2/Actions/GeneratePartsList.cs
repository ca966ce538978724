/*
 * A menu action checks several preconditions and then generates a parts list for the open project
 * through PartsListGenerator and a connected LanvoliaService. Generation options come from local
 * settings and the alternative manufacturer names file. All later work runs inside a LockingStep
 * with every project object locked. The order is: the used articles must be bound, the PDF export
 * scheme must exist, then the client connection and its node are checked, and only then does the
 * generator run under a progress window. A failed check ends the action after its own message to
 * the user.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Eplan.EplApi.ApplicationFramework;
using Eplan.EplApi.Base;
using Eplan.EplApi.DataModel;
using Lanvolia.WcfClient.Plugins.Eplan2.Data;
using Lanvolia.WcfClient.Plugins.Eplan2.Dialogs;
using Lanvolia.WcfClient.Plugins.Eplan2.EplAddin;
using Lanvolia.WcfClient.Plugins.Eplan2.LocalConfig;

namespace Lanvolia.WcfClient.Plugins.Eplan2.Actions
{
    // ReSharper disable once UnusedMember.Global
    internal class GeneratePartsList : ActionEnabledIfProjectOpen<GeneratePartsList>, IEplAction
    {
        /// <summary>
        /// Both captions are read from the localized resources each time they are accessed.
        /// </summary>
        public static string Description => Properties.Resources.GeneratePartsList_Description;

        public static string MenuCaption => Properties.Resources.GeneratePartsList_MenuCaption;

        public override bool Execute(ActionCallingContext ctx)
        {
            // The delegate returns true on every path it handles, including aborted checks and a
            // failed lock, so an abort reaches the user through message boxes, not through this
            // return value.
            return Execute(() =>
            {
                EplanHelper.ResetLanguageConfig();

                // The prefix option defaults to true when the key has never been stored locally.
                var generationOptions = new PartsListGenerationOptions
                {
                    IncludePrefixInDtParts = SettingsStorage.GetLocalSettings().Get<bool>(SettingsKeys.PrefixInDtPartsIncluded, true)
                };
                var alternativeNames = ManufacturersAlternativeNames.LoadFromFile();
                generationOptions.SetAlternativeManufacturerNames(alternativeNames);

                // The using block disposes the LockingStep on every exit, including the early
                // returns below and exceptions.
                using (new LockingStep())
                {
                    try
                    {
                        // lock all, just in case
                        EplanHelper.GetCurrentProject().LockAllObjects();

                        // The full article list and the used subset both go to the generator, but
                        // only the used subset is checked for binding.
                        var articles = EplanHelper.GetArticleItems(true);
                        var usedArticles = articles.Where(x => x.IsUsed).ToList();

                        // The local checks run before any service connection, so a missing binding
                        // or PDF scheme never opens a connection.
                        if (!CheckIfAllArticlesAreBound(usedArticles))
                        {
                            return true;
                        }

                        if (!CheckPdfExportScheme())
                        {
                            return true;
                        }

                        var lanvoliaService = new LanvoliaService();

                        if (!lanvoliaService.ConnectToLanvoliaClient(true))
                        {
                            return true;
                        }

                        if (!lanvoliaService.EnsureNodeExists())
                        {
                            return true;
                        }

                        bool result;
                        // The progress window is disposed as soon as generation ends, before the
                        // success message appears.
                        using (var progress = new Progress("EnhancedProgress"))
                        {
                            progress.SetTitle(Properties.Resources.GeneratePartsList_Progress_Caption);
                            progress.SetOverallActionText(string.Empty);

                            result = PartsListGenerator.DoGenerate(articles, usedArticles, lanvoliaService, generationOptions, progress);
                        }

                        // A false result from the generator shows nothing here.
                        if (result)
                        {
                            MessageBoxL.Show(Properties.Resources.GeneratePartsList_Execute_Msg_Success, Addin.Title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                        }
                    }
                    catch (LockingExceptionFailedLockAttempt)
                    {
                        MessageBoxL.Show(Properties.Resources.Msg_The_current_project_could_not_be_locked, Addin.Title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    }

                    return true;
                }
            });
        }

        /// <summary>
        /// Returns true when generation may continue. An empty list shows a warning and returns
        /// false. While any used article is unbound, the user is asked Yes/No/Cancel, with Cancel
        /// as the default: Yes continues even with unbound articles, Cancel aborts, and No opens
        /// the article table on the same list.
        /// </summary>
        private static bool CheckIfAllArticlesAreBound(List<ArticleItem> usedArticles)
        {
            if (!usedArticles.Any())
            {
                MessageBoxL.Show(Properties.Resources.Msg_The_current_project_does_not_have_any_used_articles + Environment.NewLine + Properties.Resources.Msg_Parts_list_can_not_be_generated, Addin.Title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                return false;
            }

            // The condition is evaluated again after each confirmed dialog on the same list, so
            // the loop ends only when no article is left unbound or the user answers Yes or
            // Cancel.
            while (usedArticles.Any(x => !x.IsBound))
            {
                var result = MessageBoxL.Show(Properties.Resources.GeneratePartsList_Execute_Msg_1 + Environment.NewLine +
                                              Environment.NewLine +
                                              Properties.Resources.GeneratePartsList_Execute_Msg_1a + Environment.NewLine +
                                              Environment.NewLine +
                                              Properties.Resources.GeneratePartsList_Execute_Msg_1b + Environment.NewLine +
                                              Environment.NewLine +
                                              Properties.Resources.GeneratePartsList_Execute_Msg_1c, Addin.Title, System.Windows.MessageBoxButton.YesNoCancel, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.Cancel);

                switch (result)
                {
                    case System.Windows.MessageBoxResult.Cancel:
                        return false;
                    case System.Windows.MessageBoxResult.Yes:
                        return true;
                }

                // The dialog result is a nullable bool, so both false and null abort.
                using (var dlg = new ProjectArticlesTable(usedArticles))
                {
                    var isOk = dlg.ShowDialog();
                    if (isOk != true)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true when the scheme LANVOLIA_PDF exists in the PDF export scheme settings. If
        /// it is missing, the user may confirm an import of PdfScheme.config from the add-in's
        /// registration directory, which is then checked again.
        /// </summary>
        private static bool CheckPdfExportScheme()
        {
            var settings = new SchemeSetting();
            settings.Init("USER.PDFExportGUI.SCHEMAS");

            if (!settings.CheckIfSchemeExists("LANVOLIA_PDF"))
            {
                var result = MessageBoxL.Show(Properties.Resources.Msg_PDF_export_settings_for_LANVOLIA_parts_list_generation_were_not_found_1 + Environment.NewLine +
                                              Environment.NewLine +
                                              Properties.Resources.Msg_PDF_export_settings_for_LANVOLIA_parts_list_generation_were_not_found_2 + Environment.NewLine + 
                                              Properties.Resources.Msg_PDF_export_settings_for_LANVOLIA_parts_list_generation_were_not_found_3
                    , Addin.Title, System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Question);

                // Any answer other than OK aborts without trying the import.
                if (result != System.Windows.MessageBoxResult.OK)
                {
                    return false;
                }

                try
                {
                    var path = Path.Combine(Addin.GetRegistrationDir(), "PdfScheme.config");
                    settings.ImportScheme("LANVOLIA_PDF", path, true);
                    // A second existence check confirms that the import actually produced the
                    // scheme before generation continues.
                    if (!settings.CheckIfSchemeExists("LANVOLIA_PDF"))
                    {
                        MessageBoxL.Show(Properties.Resources.Msg_PDF_export_settings_were_not_found + Environment.NewLine +
                                         Properties.Resources.Msg_Parts_list_can_not_be_generated, Addin.Title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                        return false;
                    }

                    new BaseException(Properties.Resources.Msg_Default_PDF_export_settings_for_LANVOLIA_parts_list_generation_have_been_restored, MessageLevel.Message).FixMessage();
                }
                catch (Exception ex)
                {
                    MessageBoxL.Show(Properties.Resources.Msg_PDF_export_settings_were_not_found + Environment.NewLine +
                                     ex.Message + Environment.NewLine +
                                     Properties.Resources.Msg_Parts_list_can_not_be_generated, Addin.Title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    return false;
                }
            }
            return true;
        }
    }
}
