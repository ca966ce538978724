namespace Lanvolia.WcfClient.Plugins.Eplan2.EplAddin
{
    /// <summary>A button of the add-in's toolbar: it calls an action.</summary>
    public class ToolBarButtonInfo
    {
        /// <summary>
        /// All three values are fixed at construction; none is checked for null or empty.
        /// </summary>
        public ToolBarButtonInfo(string actionName, string iconPath, string description)
        {
            ActionName = actionName;
            IconPath = iconPath;
            Description = description;
        }

        public string ActionName { get; }

        public string IconPath { get; }

        public string Description { get; }
    }
}
