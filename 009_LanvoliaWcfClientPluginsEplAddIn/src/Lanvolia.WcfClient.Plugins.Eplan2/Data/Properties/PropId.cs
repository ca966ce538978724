/*
 * String names of properties, grouped into three nested classes. Each value starts with its group
 * name and a dot, for example "Prj.MflKey". These strings are the lookup keys, so renaming a
 * constant is harmless but changing its value changes which property is addressed.
 */
namespace Lanvolia.WcfClient.Plugins.Eplan2.Data.Properties
{
    // ReSharper disable IdentifierTypo
    // ReSharper disable InconsistentNaming

    internal static class PropId
    {
        /// <summary>
        /// Every key in this group starts with "Lanvolia.", and apart from TechnicalData the suffix
        /// repeats the constant's name.
        /// </summary>
        public static class Lanvolia
        {
            public const string DeviceId = "Lanvolia.DeviceId";
            public const string DeviceStatus = "Lanvolia.DeviceStatus";

            public const string IdentNumber = "Lanvolia.IdentNumber";
            public const string IsNotApproved = "Lanvolia.IsNotApproved";
            public const string AddinVersion = "Lanvolia.AddinVersion";

            public const string OrderNumber = "Lanvolia.OrderNumber";
            public const string ArticleType = "Lanvolia.ArticleType";
            public const string ManufacturerName = "Lanvolia.ManufacturerName";
            public const string AlternativeManufacturerName = "Lanvolia.AlternativeManufacturerName";
            public const string Description = "Lanvolia.Description";
            public const string Denomination = "Lanvolia.Denomination";
            public const string Standard = "Lanvolia.Standard";
            public const string ReplacementOrWearingPart = "Lanvolia.ReplacementOrWearingPart";
            public const string Position = "Lanvolia.Position";
            public const string PartNumberOfSupplier = "Lanvolia.PartNumberOfSupplier";
            public const string UnitOfQuantity = "Lanvolia.UnitOfQuantity";
            public const string UnitOfQuantityValue = "Lanvolia.UnitOfQuantityValue";
            public const string DeviceClassification = "Lanvolia.DeviceClassification";
            public const string IdentNumberPartsList = "Lanvolia.IdentNumberPartsList";

            /// <summary>
            /// Height, width and depth are kept as three separate keys.
            /// </summary>
            public const string Height = "Lanvolia.Height";
            public const string Width = "Lanvolia.Width";
            public const string Depth = "Lanvolia.Depth";

            /// <summary>
            /// This is the only key whose suffix differs from its constant name: it is "TD1", not
            /// "TechnicalData".
            /// </summary>
            public const string TechnicalData = "Lanvolia.TD1";
        }

        /// <summary>
        /// Every key in this group starts with "Prj.".
        /// </summary>
        public static class Prj
        {
            public const string IdentField = "Prj.IdentField";
            public const string Language = "Prj.Language";
            public const string MflKey = "Prj.MflKey";
            public const string MflName = "Prj.MflName";
            public const string PartsListName = "Prj.PartsListName";
            public const string Plant = "Prj.Plant";
            public const string PlantNumber = "Prj.PlantNumber";
            public const string PlantArea = "Prj.PlantArea";
            public const string InventoryNumber = "Prj.InventoryNumber";
            public const string Description = "Prj.Description";
            public const string IsLocked = "Prj.IsLocked";
        }

        /// <summary>
        /// Every key in this group starts with "Ref.", and AllFlags sits beside the individual flag
        /// keys.
        /// </summary>
        public static class Ref
        {
            public const string AllFlags = "Ref.AllFlags";
            public const string ManufacturerNeutral = "Ref.ManufacturerNeutral";
            public const string Neutralized = "Ref.Neutralized";
            public const string NeutralizedText = "Ref.NeutralizedText";
        }
    }
}
