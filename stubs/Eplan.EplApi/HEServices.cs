// Stand-in of the EPLAN API (Eplan.EplApi.HEServices), which ships with EPLAN only: the selection and the parts export.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Eplan.EplApi.Base;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.MasterData;

namespace Eplan.EplApi.HEServices
{
    /// <summary>What the user has selected: the current project and objects.</summary>
    public class SelectionSet
    {
        public static Project CurrentProject { get; set; }
        public static readonly List<StorableObject> Selected = new List<StorableObject>();

        public bool LockProjectByDefault { get; set; }
        public bool LockSelectionByDefault { get; set; }

        public StorableObject[] Selection => Selected.ToArray();

        public Project GetCurrentProject(bool withDialog) => CurrentProject;
    }

    public class PartsService
    {
        /// <summary>Writes the parts of the database the settings name (USER.PartsManagementGui.Database) that match the filter ("1=1": all, "1=0": none).</summary>
        public void ExportPartsListFromSystem(string fileName, string format, string filter)
        {
            var name = new Settings().GetStringSetting("USER.PartsManagementGui.Database", 0);
            MDPartsManagement.Databases.TryGetValue(string.IsNullOrEmpty(name) ? MDPartsManagement.MainDatabase : name, out var db);
            var parts = filter == "1=0" || db == null ? new MDPart[0] : db.Parts;
            File.WriteAllLines(fileName, new[] { format }.Concat(parts.Select(x => x.PartNr)));
        }
    }
}

namespace Eplan.EplApi.HEServices
{
    /// <summary>Exports a project; the PDF export writes the project's name and the export scheme used.</summary>
    public class Export
    {
        public void PdfProject(Project project, string schemeName, string fileName)
        {
            File.WriteAllText(fileName, $"%PDF {project.Properties.PROJ_NAME} ({schemeName})");
        }
    }
}
