using System;

namespace Lanvolia.WcfClient.Plugins.Eplan2.Data
{
    /// <summary>
    /// Marks a LanvoliaDevice property stored in EPLAN under a configured property key (see AddinConfiguration),
    /// in the project's articles and/or in the parts database.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class LanvoliaPropertyAttribute : Attribute
    {
        /// <summary>
        /// propertyId is the configuration key, such as "Lanvolia.OrderNumber". The two flags
        /// choose which comparisons include the property.
        /// </summary>
        public LanvoliaPropertyAttribute(string propertyId, bool inProject, bool inPartsDatabase)
        {
            PropertyId = propertyId;
            InProject = inProject;
            InPartsDatabase = inPartsDatabase;
        }

        public string PropertyId { get; }

        public bool InProject { get; }

        public bool InPartsDatabase { get; }
    }
}
