/*
 * Holds display data for up to eight labels: a text and a tooltip for each, plus icon keys for
 * labels 1 to 4 only. SpecificEntityTypeFormatter.GetDetails returns it. Every member is a plain
 * settable string, so any label the formatter leaves unset stays null.
 */
using System;

namespace Lanvolia.WcfClient.Common.StatusBarItemEntityFormatter
{
    public class FormattedEntityDetails
    {
        public String Label1IconKey { get; set; }
        public String Label1Text { get; set; }
        public String Label2IconKey { get; set; }
        public String Label2Text { get; set; }
        public String Label3IconKey { get; set; }
        public String Label3Text { get; set; }
        public String Label4IconKey { get; set; }
        public String Label4Text { get; set; }
	public String Label1ToolTip { get; set; }
	public String Label2ToolTip { get; set; }
	public String Label3ToolTip { get; set; }
	public String Label4ToolTip { get; set; }
	public String Label5Text { get; set; }
	public String Label5ToolTip { get; set; }
	public String Label6Text { get; set; }
	public String Label6ToolTip { get; set; }
	public String Label7Text { get; set; }
	public String Label7ToolTip { get; set; }
	public String Label8Text { get; set; }
	public String Label8ToolTip { get; set; }
    }
}
