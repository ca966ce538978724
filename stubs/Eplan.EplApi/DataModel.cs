// Stand-in of the EPLAN API (Eplan.EplApi.DataModel), which ships with EPLAN only: projects, articles, article references
// and functions with their properties, held in memory so that a caller can build a project and the add-in read and write it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Eplan.EplApi.Base;

namespace Eplan.EplApi.DataModel
{
    /// <summary>How a property id is stored: its type and whether it is indexed. Ids not defined are plain strings.</summary>
    public class PropertyDefinition
    {
        public enum PropertyType
        {
            String,
            MultiLangString,
            Integer,
        }

        private static readonly Dictionary<int, PropertyDefinition> Definitions = new Dictionary<int, PropertyDefinition>
        {
            { 22146, new PropertyDefinition(PropertyType.MultiLangString, true) }, // free property name
            { 22147, new PropertyDefinition(PropertyType.MultiLangString, true) }, // free property value
        };

        public PropertyDefinition(PropertyType type, bool isIndexed)
        {
            Type = type;
            IsIndexed = isIndexed;
        }

        public PropertyType Type { get; }
        public bool IsIndexed { get; }

        /// <summary>Defines how a property id is stored (the host's property catalogue).</summary>
        public static void Define(int id, PropertyType type, bool isIndexed) => Definitions[id] = new PropertyDefinition(type, isIndexed);

        public static PropertyDefinition Of(int id) => Definitions.TryGetValue(id, out var def) ? def : new PropertyDefinition(PropertyType.String, false);
    }

    /// <summary>The value of a property of an object (a text, a multi-language text or a number), or of all its indexes.</summary>
    public class PropertyValue
    {
        private readonly Dictionary<int, PropertyValue> _indexed;
        private object _value;

        public PropertyValue()
        {
        }

        internal PropertyValue(PropertyDefinition definition)
        {
            Definition = definition;
            if (definition.IsIndexed)
            {
                _indexed = new Dictionary<int, PropertyValue>();
            }
        }

        public PropertyDefinition Definition { get; private set; }

        internal object RawValue => _value;

        public PropertyValue this[int index]
        {
            get
            {
                if (_indexed == null)
                {
                    throw new InvalidOperationException("The property is not indexed.");
                }
                if (!_indexed.TryGetValue(index, out var value))
                {
                    _indexed[index] = value = new PropertyValue(new PropertyDefinition(Definition.Type, false));
                }
                return value;
            }
            set => this[index].Set(value.RawValue);
        }

        public int[] Indexes => _indexed?.Where(x => !x.Value.IsEmpty).Select(x => x.Key).OrderBy(x => x).ToArray() ?? new int[0];

        public bool IsEmpty => _indexed != null ? _indexed.Values.All(x => x.IsEmpty) : _value == null || (_value as string) == string.Empty || (_value as MultiLangString)?.IsEmpty == true;

        public void Set(MultiLangString value) => Set((object)value);

        public void Set(string value) => Set((object)value);

        internal void Set(object value)
        {
            if (Definition?.Type == PropertyDefinition.PropertyType.MultiLangString && value is string text)
            {
                var mls = new MultiLangString();
                mls.AddString(ISOCode.Language.L___, text);
                value = mls;
            }
            _value = value;
        }

        public MultiLangString ToMultiLangString()
        {
            if (_value is MultiLangString mls)
            {
                return mls;
            }
            var res = new MultiLangString();
            res.AddString(ISOCode.Language.L___, ToString());
            return res;
        }

        public string ToString(ISOCode.Language language, string defaultText)
        {
            if (_value is MultiLangString mls)
            {
                return mls.GetString(language) ?? mls.GetString(ISOCode.Language.L___) ?? defaultText;
            }
            return _value == null ? defaultText : ToString();
        }

        public override string ToString()
        {
            if (_value is IFormattable formattable)
            {
                return formattable.ToString(null, CultureInfo.InvariantCulture);
            }
            return _value?.ToString() ?? string.Empty;
        }

        public static implicit operator PropertyValue(string value) => Of(value);

        public static implicit operator PropertyValue(int value) => Of(value);

        public static implicit operator PropertyValue(MultiLangString value) => Of(value);

        public static explicit operator string(PropertyValue value) => value?.ToString();

        private static PropertyValue Of(object value)
        {
            var res = new PropertyValue();
            res._value = value;
            return res;
        }
    }

    /// <summary>Ids of properties, by object kind.</summary>
    public static class Properties
    {
        public enum Article
        {
        }
    }

    /// <summary>The properties of an object, by id; reading an id that was never written gives an empty value.</summary>
    public class PropertyList
    {
        private readonly Dictionary<int, PropertyValue> _values = new Dictionary<int, PropertyValue>();

        // ids of the named properties the add-in reads
        public const int ProjName = 10000;
        public const int ProjectFuncDesc = 20026;
        public const int ProjectFuncTagFullName = 20006;
        public const int OrderIdPlant = 20200;
        public const int OrderIdLoc = 20201;
        public const int OrderIdMainPart = 20202;
        public const int OrderIdSubPart = 20203;
        public const int OrderNamePlant = 20210;
        public const int OrderNameLoc = 20211;
        public const int OrderNameMainPart = 20212;
        public const int OrderNameSubPart = 20213;

        public bool Exists(int id) => _values.TryGetValue(id, out var value) && !value.IsEmpty;

        public PropertyValue get_Property(int id)
        {
            if (!_values.TryGetValue(id, out var value))
            {
                _values[id] = value = new PropertyValue(PropertyDefinition.Of(id));
            }
            return value;
        }

        public PropertyValue get_Property(int id, int index) => get_Property(id)[index];

        public PropertyValue get_Property(Properties.Article id) => get_Property((int)id);

        public PropertyValue get_Property(Properties.Article id, int index) => get_Property((int)id, index);

        public void set_Property(int id, PropertyValue value) => get_Property(id).Set(value.RawValue);

        public PropertyValue PROJ_NAME { get => get_Property(ProjName); set => set_Property(ProjName, value); }
        public PropertyValue PROJECT_FUNC_DESC { get => get_Property(ProjectFuncDesc); set => set_Property(ProjectFuncDesc, value); }
        public PropertyValue PROJECT_FUNC_TAGFULLNAME { get => get_Property(ProjectFuncTagFullName); set => set_Property(ProjectFuncTagFullName, value); }
        public PropertyValue ORDER_ID_PLANT { get => get_Property(OrderIdPlant); set => set_Property(OrderIdPlant, value); }
        public PropertyValue ORDER_ID_LOC { get => get_Property(OrderIdLoc); set => set_Property(OrderIdLoc, value); }
        public PropertyValue ORDER_ID_MAINPART { get => get_Property(OrderIdMainPart); set => set_Property(OrderIdMainPart, value); }
        public PropertyValue ORDER_ID_SUBPART { get => get_Property(OrderIdSubPart); set => set_Property(OrderIdSubPart, value); }
        public PropertyValue ORDER_NAME_PLANT { get => get_Property(OrderNamePlant); set => set_Property(OrderNamePlant, value); }
        public PropertyValue ORDER_NAME_LOC { get => get_Property(OrderNameLoc); set => set_Property(OrderNameLoc, value); }
        public PropertyValue ORDER_NAME_MAINPART { get => get_Property(OrderNameMainPart); set => set_Property(OrderNameMainPart, value); }
        public PropertyValue ORDER_NAME_SUBPART { get => get_Property(OrderNameSubPart); set => set_Property(OrderNameSubPart, value); }
    }

    /// <summary>An object of a project; writing needs it locked (LockObject), as in EPLAN.</summary>
    public class StorableObject
    {
        public PropertyList Properties { get; } = new PropertyList();

        public bool IsLocked { get; private set; }

        public void LockObject() => IsLocked = true;
    }

    public class LockingExceptionFailedLockAttempt : Exception
    {
    }

    /// <summary>A locking scope.</summary>
    public class LockingStep : IDisposable
    {
        public void Dispose()
        {
        }
    }

    public class Project : StorableObject
    {
        public List<Article> ArticleList { get; } = new List<Article>();

        public List<StorableObject> Objects { get; } = new List<StorableObject>();

        public Article[] Articles => ArticleList.ToArray();

        public void LockAllObjects()
        {
            LockObject();
            ArticleList.ForEach(x => x.LockObject());
            Objects.ForEach(x => x.LockObject());
        }

        /// <summary>Adds an article (a part of the parts database copied into the project).</summary>
        public Article AddArticle(string partNr, string variantNr = "1")
        {
            var article = new Article { PartNr = partNr, VariantNr = variantNr };
            ArticleList.Add(article);
            return article;
        }

        /// <summary>Adds a function of the project.</summary>
        public T AddObject<T>(T obj) where T : StorableObject
        {
            Objects.Add(obj);
            return obj;
        }
    }

    public class Article : StorableObject
    {
        public string PartNr { get; set; }
        public string VariantNr { get; set; }

        public List<Assembly> AssemblyList { get; } = new List<Assembly>();

        public Assembly[] ArticleAssemblies => AssemblyList.ToArray();

        /// <summary>A part of an assembly article.</summary>
        public class Assembly
        {
            public Article Article { get; set; }
            public string PartNr { get; set; }
            public int Count { get; set; }
        }
    }

    /// <summary>An article used by a function (ParentObject) at a position of its parts list.</summary>
    public class ArticleReference : StorableObject
    {
        public StorableObject ParentObject { get; set; }
        public Article Article { get; set; }
        public string PartNr { get; set; }
        public int Count { get; set; } = 1;
        public int ReferencePos { get; set; }
        /// <summary>Writes the reference's properties to its object: here they are kept on the reference already.</summary>
        public void StoreToObject()
        {
        }
    }

    public static class DocumentTypeManager
    {
        public enum DocumentType
        {
            Undefined,
            Circuit,
            Panel,
            SubPanel,
        }
    }

    public class Function : StorableObject
    {
        public DocumentTypeManager.DocumentType ManualPlacementType { get; set; }
        public bool IsMainFunction { get; set; } = true;

        public List<ArticleReference> ArticleReferenceList { get; } = new List<ArticleReference>();

        /// <summary>Gives the function an article reference.</summary>
        public ArticleReference AddArticleReference(Article article, int count = 1)
        {
            var reference = new ArticleReference { ParentObject = this, Article = article, PartNr = article?.PartNr, Count = count, ReferencePos = ArticleReferenceList.Count + 1 };
            ArticleReferenceList.Add(reference);
            return reference;
        }
    }

    public class Connection : StorableObject
    {
    }

    public class ArticleReferencesFilter
    {
        public string PartNr { get; set; }
    }

    /// <summary>Finds objects of a project.</summary>
    public class DMObjectsFinder
    {
        private readonly Project _project;

        public DMObjectsFinder(Project project)
        {
            _project = project;
        }

        /// <summary>
        /// Only article references held in the lists of Function objects in Project.Objects are
        /// searched, and the filter is matched on PartNr alone, where a null filter or PartNr gives
        /// all. EPLAN's finder searches all article references of the project.
        /// </summary>
        public ArticleReference[] GetArticleReferences(ArticleReferencesFilter filter)
        {
            return _project.Objects.OfType<Function>()
                .SelectMany(x => x.ArticleReferenceList)
                .Where(x => filter?.PartNr == null || x.PartNr == filter.PartNr)
                .ToArray();
        }
    }

    /// <summary>The projects open in EPLAN.</summary>
    public class ProjectManager
    {
        public static readonly List<Project> Opened = new List<Project>();

        /// <summary>
        /// This is only stored here and nothing reads it, so no project is locked on access. In
        /// EPLAN, projects are locked automatically when this is true.
        /// </summary>
        public bool LockProjectByDefault { get; set; }

        public Project[] OpenProjects => Opened.ToArray();
    }
}

namespace Eplan.EplApi.DataModel.EObjects
{
    public class Terminal : Function
    {
        public bool IsMainTerminal { get; set; }
    }
}

namespace Eplan.EplApi.DataModel.E3D
{
    public class Function3D : StorableObject
    {
    }
}
