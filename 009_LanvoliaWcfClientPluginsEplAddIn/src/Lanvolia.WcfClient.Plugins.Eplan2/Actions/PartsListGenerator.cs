using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Eplan.EplApi.Base;
using Eplan.EplApi.HEServices;
using Lanvolia.WcfClient.Plugins.Eplan2.Data;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;

namespace Lanvolia.WcfClient.Plugins.Eplan2.Actions
{
    /// <summary>
    /// Generates the LANVOLIA parts list of the current project: brings the LANVOLIA data of the project's articles up to
    /// date, makes a parts list item of each use of an article, exports the project as PDF with the LANVOLIA_PDF scheme
    /// and hands the parts list, its items and the PDF to the client as an EPLAN parts list import job.
    /// </summary>
    public static class PartsListGenerator
    {
        public const string PdfSchemeName = "LANVOLIA_PDF";

        /// <summary>
        /// The progress parts weigh 40 + 20 + 40 = 100. This method always returns true, so
        /// failures surface only as exceptions.
        /// </summary>
        public static bool DoGenerate(List<ArticleItem> articles, List<ArticleItem> usedArticles, LanvoliaService lanvoliaService, PartsListGenerationOptions options, Progress progress)
        {
            progress.BeginPart(40, Properties.Resources.GeneratePartsList_Progress_Caption);
            var devices = lanvoliaService.LoadCorrespondingDevicesFromLanvoliaWithFakeDevices(articles);
            foreach (var article in articles)
            {
                // Unbound articles get their LANVOLIA info from the loaded devices. Bound ones are
                // rewritten only when they differ from the server data.
                if (!article.IsBound)
                {
                    article.StoreExtraInfoForUnboundArticle(devices[article]);
                }
                else if (article.NeedsUpdate())
                {
                    article.Update();
                    article.StoreChanges();
                }
            }
            progress.EndPart();

            progress.BeginPart(20, Properties.Resources.GeneratePartsList_Progress_Caption);
            // Items are built after the updates above, so they carry the refreshed article data.
            var items = CreatePartsListItems(usedArticles, options);
            progress.EndPart();

            progress.BeginPart(40, Properties.Resources.GeneratePartsList_Progress_Caption);
            // A GUID file name in the temp folder keeps separate runs from overwriting each
            // other's PDF.
            var pdfFileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            try
            {
                new Export().PdfProject(EplanHelper.GetCurrentProject(), PdfSchemeName, pdfFileName);
                var uploadIdentifier = lanvoliaService.Upload(pdfFileName);
                var partsList = EplanHelper.GetPartsListDto();
                lanvoliaService.CreateEplanPartsListImportJob(new CreateEplanPartsListRequestDto
                {
                    PartsList = partsList,
                    PartsListItem = items,
                    PartsListManualDocumentToAddAfterImport = new PartsListManualDocumentDto
                    {
                        Description = partsList.PartsListName,
                        DocumentName = (EplanHelper.GetCurrentProjectName("PartsList") + ".pdf"),
                        UploadIdentifier = uploadIdentifier,
                    },
                });
            }
            finally
            {
                // The PDF is removed and the progress part closed whether or not the upload and
                // job creation succeed.
                File.Delete(pdfFileName);
                progress.EndPart(true);
            }
            return true;
        }

        /// <summary>
        /// One parts list item per use (article reference) of each used article, assembly parts included, with the count
        /// of the use (multiplied by the count in its assembly).
        /// </summary>
        public static List<PartsListItemDto> CreatePartsListItems(IEnumerable<ArticleItem> usedArticles, PartsListGenerationOptions options)
        {
            // Counts are formatted with the invariant culture, e.g. 1500 becomes "1500" whatever
            // the user's locale.
            return usedArticles.SelectMany(x => x.GetArticleReferences()).Select(x =>
            {
                var item = x.CreatePartsListItem(options);
                item.ImportDeviceCount = x.Count.ToString(CultureInfo.InvariantCulture);
                return item;
            }).ToList();
        }
    }
}
