using Eplan.EplApi.DataModel;

namespace Lanvolia.WcfClient.Plugins.Eplan2
{
    /// <summary>The settings of one project (where the device selection filter is set).</summary>
    public class ProjectSettings
    {
        /// <summary>
        /// Holds the EPLAN project that these settings belong to.
        /// </summary>
        public ProjectSettings(Project project)
        {
            Project = project;
        }

        public Project Project { get; }
    }
}
