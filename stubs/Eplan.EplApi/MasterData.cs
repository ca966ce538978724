// Stand-in of the EPLAN API (Eplan.EplApi.MasterData), which ships with EPLAN only: the parts database, held in memory
// (one database per file name; OpenDatabase opens the main one).
using System;
using System.Collections.Generic;
using System.Linq;
using Eplan.EplApi.DataModel;

namespace Eplan.EplApi.MasterData
{
    public static class Properties
    {
        public enum MDPartsDatabaseItem
        {
        }
    }

    public class MDPropertyDefinition
    {
        public enum MDPropertyType
        {
            String,
            MultiLangString,
            Integer,
        }

        public MDPropertyDefinition(PropertyDefinition definition)
        {
            Type = (MDPropertyType)(int)definition.Type;
        }

        public MDPropertyType Type { get; }
    }

    /// <summary>A property value of a parts database item (same storage as the project's values).</summary>
    public class MDPropertyValue
    {
        private readonly PropertyValue _value;

        internal MDPropertyValue(PropertyValue value)
        {
            _value = value;
        }

        public MDPropertyDefinition Definition => new MDPropertyDefinition(_value.Definition);

        public MDPropertyValue this[int index]
        {
            get => new MDPropertyValue(_value[index]);
            set => _value[index] = value._value;
        }

        public int[] Indexes => _value.Indexes;
        public bool IsEmpty => _value.IsEmpty;

        public void Set(Base.MultiLangString value) => _value.Set(value);
        public Base.MultiLangString ToMultiLangString() => _value.ToMultiLangString();
        public string ToString(Base.ISOCode.Language language, string defaultText) => _value.ToString(language, defaultText);
        public override string ToString() => _value.ToString();

        internal void SetFrom(MDPropertyValue value) => _value.Set(value._value.RawValue);

        public static implicit operator MDPropertyValue(string value) => new MDPropertyValue(value);
        public static implicit operator MDPropertyValue(int value) => new MDPropertyValue(value);
        public static implicit operator MDPropertyValue(Base.MultiLangString value) => new MDPropertyValue(value);
    }

    public class MDPropertyList
    {
        private readonly PropertyList _list = new PropertyList();

        public MDPropertyValue get_Property(int id) => new MDPropertyValue(_list.get_Property(id));
        public MDPropertyValue get_Property(Properties.MDPartsDatabaseItem id) => get_Property((int)id);
        public MDPropertyValue get_Property(Properties.MDPartsDatabaseItem id, int index) => get_Property((int)id)[index];
        public void set_Property(int id, MDPropertyValue value) => get_Property(id).SetFrom(value);

        public MDPropertyValue ARTICLE_PRODUCTTOPGROUP { get => get_Property(22041); set => set_Property(22041, value); }
        public MDPropertyValue ARTICLE_PRODUCTGROUP { get => get_Property(22007); set => set_Property(22007, value); }
        public MDPropertyValue ARTICLE_PRODUCTSUBGROUP { get => get_Property(22042); set => set_Property(22042, value); }
    }

    public class MDPart
    {
        public static class Enums
        {
            public enum Type
            {
                Component,
                Assembly,
            }
        }

        public string PartNr { get; internal set; }
        public string Variant { get; internal set; }
        public Enums.Type Type { get; set; }
        public MDPropertyList Properties { get; } = new MDPropertyList();
    }

    /// <summary>A manufacturer or supplier of the parts database.</summary>
    public class MDAddress
    {
        public string ShortName { get; set; }
        public MDPropertyList Properties { get; } = new MDPropertyList();
    }

    public class MDPartsDatabase : IDisposable
    {
        public List<MDPart> PartList { get; } = new List<MDPart>();
        public List<MDAddress> ManufacturerList { get; } = new List<MDAddress>();

        public MDPart[] Parts => PartList.ToArray();
        public MDAddress[] Manufacturers => ManufacturerList.ToArray();

        public bool ExistsPart(string partNr) => PartList.Any(x => x.PartNr == partNr);
        public MDPart GetPart(string partNr) => PartList.FirstOrDefault(x => x.PartNr == partNr);

        public MDPart AddPart(string partNr, string variant)
        {
            var part = new MDPart { PartNr = partNr, Variant = variant };
            PartList.Add(part);
            return part;
        }

        public MDAddress AddManufacturer(string shortName)
        {
            var address = new MDAddress { ShortName = shortName };
            ManufacturerList.Add(address);
            return address;
        }

        public void Dispose()
        {
        }
    }

    public class MDPartsManagement
    {
        public const string MainDatabase = "(main)";
        public static readonly Dictionary<string, MDPartsDatabase> Databases = new Dictionary<string, MDPartsDatabase>();

        /// <summary>
        /// This always gives the in-memory database under MainDatabase, created empty on first use.
        /// EPLAN opens the parts database named in the user's settings.
        /// </summary>
        public MDPartsDatabase OpenDatabase() => Get(MainDatabase);

        /// <summary>
        /// No database file is created, and any in-memory database already under fileName is
        /// replaced by an empty one. EPLAN creates the database file.
        /// </summary>
        public MDPartsDatabase CreateDatabase(string fileName) => Databases[fileName] = new MDPartsDatabase();

        private static MDPartsDatabase Get(string name)
        {
            lock (Databases)
            {
                if (!Databases.TryGetValue(name, out var db))
                {
                    Databases[name] = db = new MDPartsDatabase();
                }
                return db;
            }
        }
    }
}
