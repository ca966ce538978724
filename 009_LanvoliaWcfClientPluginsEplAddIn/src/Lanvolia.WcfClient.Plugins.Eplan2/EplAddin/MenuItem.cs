namespace Lanvolia.WcfClient.Plugins.Eplan2.EplAddin
{
    /// <summary>An entry of the add-in's main menu: it calls an action.</summary>
    public class MenuItem
    {
        /// <summary>
        /// Caption, action name and description are fixed at construction; none is checked for null
        /// or empty.
        /// </summary>
        public MenuItem(string caption, string actionName, string description)
        {
            Caption = caption;
            ActionName = actionName;
            Description = description;
        }

        public string Caption { get; }

        public string ActionName { get; }

        public string Description { get; }

        /// <summary>
        /// The only member that can change after construction.
        /// </summary>
        public bool SeparatorBefore { get; set; }
    }
}
