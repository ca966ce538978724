/*
 * Gives typed access to EPLAN project properties through EplanHelper, using MLString values. Most
 * properties use a logical key such as "Prj.MflKey", which the configuration dictionary from the
 * constructor maps to an EplPropertyId. ProjectName and ProjectNumber instead use fixed numeric
 * ids that bypass the configuration. An unmapped key or a null project makes a read return an
 * empty MLString and a write do nothing. Writes lock the project object inside a LockingStep
 * before setting the value.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Plugins.Eplan2.Data.Properties;
using System;

using Eplan.EplApi.DataModel;

namespace Lanvolia.WcfClient.Plugins.Eplan2.Data.Properties
{
    /// <summary>Class with project properties</summary>
    public class ProjectProperties
    {
        private readonly Project _project;
        /// <summary>
        /// Keys must match the "Prj." strings used below. A missing key is tolerated rather than
        /// raising an error.
        /// </summary>
        private readonly Dictionary<string, EplPropertyId> _projectPropertiesConfig;
        public ProjectProperties(Project project, Dictionary<string, EplPropertyId> projectPropertiesConfig)
        {
            _project = project;
            _projectPropertiesConfig = projectPropertiesConfig;
        }

        /// <summary>MFL ident field</summary>
        public int IdentField
        {
            // The DefaultText is parsed with ToInt(0).
            get { return GetProjectProperty("Prj.IdentField").DefaultText.ToInt(0); }
            set
            {
                // The current value is re-read and the write is skipped when it already matches.
                // For example, a stored "5" with value 5 causes no lock and no write.
                if (value == IdentField) return;
                SetProjectProperty("Prj.IdentField", new MLString(value));
            }
        }

        /// <summary>List of languages</summary>
        public String Languages
        {
            // Reads the invariant slot rather than DefaultText.
            get { return GetProjectProperty("Prj.Language").TextInvariant; }
            // Unlike IdentField, this setter writes even when the value is unchanged.
            set { SetProjectProperty("Prj.Language", new MLString(value)); }
        }

        /// <summary>List of languages as Array</summary>
        public String[] LanguagesAsArray
        {
            // Splits on commas or semicolons and drops empty entries, so "a;b,,c" gives ["a", "b",
            // "c"].
            get { return Languages.Split(",;".ToCharArray(), StringSplitOptions.RemoveEmptyEntries); }
        }

        /// <summary>Gets or sets the MFL key of the project</summary>
        public string MflKey
        {
            get { return GetProjectProperty("Prj.MflKey").DefaultText; }
            set { SetProjectProperty("Prj.MflKey", new MLString(value)); }
        }

        /// <summary>Gets or sets the MFL name</summary>
        public MLString MflName
        {
            // Returns the whole MLString, so every language slot is preserved, unlike the
            // DefaultText getters.
            get { return GetProjectProperty("Prj.MflName"); }
            set { SetProjectProperty("Prj.MflName", value); }
        }

        /// <summary>Gets the bill-of-materials name (used by ccProject,..)</summary>
        public string PartsListName
        {
            get { return GetProjectProperty("Prj.PartsListName").DefaultText; }
        }
        /// <summary>Gets the project name</summary>
        public string ProjectName
        {
            // Uses a fixed property id and skips the configuration lookup.
            get { return GetProjectProperty(10000).DefaultText; }
        }
        /// <summary>Gets the project number</summary>
        public string ProjectNumber
        {
            get { return GetProjectProperty(10013).DefaultText; }
        }
        /// <summary>Retrieves the plant where the project was planned</summary>
        public string Plant
        {
            get { return GetProjectProperty("Prj.Plant").DefaultText; }
        }
        /// <summary>Retrieves the plant number</summary>
        public string PlantNumber
        {
            get { return GetProjectProperty("Prj.PlantNumber").DefaultText; }
        }
        /// <summary>Retrieves the plant area</summary>
        public string PlantArea
        {
            get { return GetProjectProperty("Prj.PlantArea").DefaultText; }
        }
        /// <summary>Gets the inventory number of the project</summary>
        public string InventoryNumber
        {
            get { return GetProjectProperty("Prj.InventoryNumber").DefaultText; }
        }
        /// <summary>Retrieves the description of the project</summary>
        public string Description
        {
            get { return GetProjectProperty("Prj.Description").DefaultText; }
        }
        /// <summary>Shows, whether the project is locked (read-only)</summary>
        public string IsLocked
        {
            get { return GetProjectProperty("Prj.IsLocked").DefaultText; }
        }

        private MLString GetProjectProperty(string propName)
        {
            // An unmapped key gives new MLString(), whose DefaultText is "".
            if (!_projectPropertiesConfig.ContainsKey(propName))
                return new MLString();

            return GetProjectProperty(_projectPropertiesConfig[propName]);
        }

        private void SetProjectProperty(string propName, MLString value)
        {
            if (!_projectPropertiesConfig.ContainsKey(propName))
                return;

            SetProjectProperty(_projectPropertiesConfig[propName], value);
        }

        private void SetProjectProperty(EplPropertyId id, MLString value)
        {
            // A null project turns the write into a silent no-op.
            if (_project == null) return;
            // The project is locked inside the LockingStep scope, and the step is disposed after
            // the value is written.
            using (new LockingStep())
            {
                _project.LockObject();
                EplanHelper.SetPropertyValue(_project, id, value);
            }
        }

        private MLString GetProjectProperty(int id)
        {
            // Wraps the id as a read-only EplPropertyId with no index.
            return GetProjectProperty(new EplPropertyId(id));
        }

        private MLString GetProjectProperty(EplPropertyId id)
        {
            if (_project == null) return new MLString();
            return EplanHelper.GetPropertyValue(_project, id);
        }
    }
}
