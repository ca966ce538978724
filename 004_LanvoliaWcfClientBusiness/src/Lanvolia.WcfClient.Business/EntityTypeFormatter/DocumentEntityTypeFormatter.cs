/*
 * Builds the status-bar details for a document: a fixed icon and label, the id, and the document
 * name with its tooltip key.
 */
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.StatusBarItemEntityFormatter;

namespace Lanvolia.WcfClient.Business.EntityTypeFormatter
{
    internal class DocumentEntityTypeFormatter
        : SpecificEntityTypeFormatter<Document>
    {
        public DocumentEntityTypeFormatter(IApplicationContextProvider applicationContextProvider)
            : base(applicationContextProvider)
        {
        }

        public override FormattedEntityDetails GetDetails(Document entity)
        {
            return new FormattedEntityDetails
            {
                Label1IconKey = "Document",
                Label1Text = "LID_Document",
                Label2Text = entity.Id == null ? string.Empty : entity.Id.ToString(),
                Label3Text = entity.DocumentName,
                Label3ToolTip = "TooltipText_DocumentName"
            };
        }
    }
}
