// Stand-in of the EPLAN API (Eplan.EplApi.Base), which ships with EPLAN only: the members the add-in calls, kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Eplan.EplApi.Base
{
    public static class ISOCode
    {
        public enum Language
        {
            L___ = 0,
            L_DEfAULT = 1,
            L_de_DE = 2,
            L_en_US = 3,
            L_fr_FR = 4,
            L_hu_HU = 5,
        }
    }

    /// <summary>Text in several languages; L___ is the language-independent text.</summary>
    public class MultiLangString
    {
        private readonly Dictionary<ISOCode.Language, string> _texts = new Dictionary<ISOCode.Language, string>();

        public void AddString(ISOCode.Language language, string text) => _texts[language] = text;

        public string GetString(ISOCode.Language language) => _texts.TryGetValue(language, out var text) ? text : null;

        public bool IsEmpty => _texts.Values.All(string.IsNullOrEmpty);

        /// <summary>The text in the language, else the default one, the language-independent one, or the first one.</summary>
        public string GetStringToDisplay(ISOCode.Language language)
        {
            return new[] { language, ISOCode.Language.L_DEfAULT, ISOCode.Language.L___ }.Select(GetString).FirstOrDefault(x => !string.IsNullOrEmpty(x))
                   ?? _texts.Values.FirstOrDefault(x => !string.IsNullOrEmpty(x)) ?? string.Empty;
        }

        public override string ToString() => GetStringToDisplay(ISOCode.Language.L_DEfAULT);
    }

    public enum MessageLevel
    {
        Message,
        Warning,
        Error,
    }

    /// <summary>An EPLAN message; FixMessage puts it into the host's message list.</summary>
    public class BaseException : Exception
    {
        public static readonly List<BaseException> FixedMessages = new List<BaseException>();

        public BaseException(string message, MessageLevel level, BaseException inner = null) : base(message, inner)
        {
            Level = level;
        }

        public MessageLevel Level { get; }

        public void FixMessage()
        {
            lock (FixedMessages)
            {
                FixedMessages.Add(this);
            }
        }
    }

    /// <summary>The user's and station's settings, by path and index.</summary>
    public class Settings
    {
        private static readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        public string GetStringSetting(string path, int index)
        {
            lock (Values)
            {
                return Values.TryGetValue(path + "#" + index, out var value) ? value : string.Empty;
            }
        }

        public void SetStringSetting(string path, string value, int index)
        {
            lock (Values)
            {
                Values[path + "#" + index] = value;
            }
        }
    }

    /// <summary>Named setting schemes (e.g. the PDF export schemes) under a settings path.</summary>
    public class SchemeSetting
    {
        protected static readonly Dictionary<string, Dictionary<string, Dictionary<string, string>>> Schemes = new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();
        protected string Path;
        protected string Current;

        public virtual void Init(string path)
        {
            Path = path;
        }

        protected Dictionary<string, Dictionary<string, string>> All
        {
            get
            {
                if (!Schemes.TryGetValue(Path, out var all))
                {
                    Schemes[Path] = all = new Dictionary<string, Dictionary<string, string>>();
                }
                return all;
            }
        }

        public bool CheckIfSchemeExists(string name) => All.ContainsKey(name);

        /// <summary>Imports a scheme from a file; the file must exist.</summary>
        public void ImportScheme(string name, string fileName, bool overwrite)
        {
            if (!System.IO.File.Exists(fileName))
            {
                throw new BaseException($"The file '{fileName}' does not exist.", MessageLevel.Error);
            }
            if (overwrite || !All.ContainsKey(name))
            {
                All[name] = new Dictionary<string, string>();
            }
        }

        public void RemoveScheme(string name) => All.Remove(name);

        public void CreateScheme(string name, MultiLangString displayName, MultiLangString description) => All[name] = new Dictionary<string, string>();

        public void SetScheme(string name) => Current = name;

        public void SetLastUsed(string name) => All[name]["LastUsed"] = "1";

        public void SetStringSetting(string setting, string value, int index) => All[Current][setting + "#" + index] = value;
    }

    /// <summary>Setting schemes stored with a project (e.g. the device selection filters).</summary>
    public class ProjectSchemeSetting : SchemeSetting
    {
        public void Init(string path, DataModel.Project project)
        {
            // Schemes are keyed by the project object's identity and live only in memory here,
            // whereas EPLAN stores project schemes in the project itself.
            Init(path + "@" + System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(project));
        }
    }

    /// <summary>EPLAN's progress bar; here it counts the steps and is never cancelled unless Cancel is called.</summary>
    public class Progress : IDisposable
    {
        public Progress(string kind)
        {
            Kind = kind;
        }

        public string Kind { get; }
        public string Title { get; private set; }
        public string ActionText { get; private set; }
        public int NeededSteps { get; private set; }
        public int Steps { get; private set; }
        public bool IsCanceled { get; set; }

        public void SetTitle(string title) => Title = title;
        public void SetOverallActionText(string text) => ActionText = text;
        public void SetActionText(string text) => ActionText = text;
        public void SetNeededSteps(int steps) => NeededSteps = steps;
        /// <summary>
        /// These three do nothing here, and the stub never shows any window; in EPLAN they control
        /// the progress dialog. Cancelling happens only when a caller sets IsCanceled.
        /// </summary>
        public void SetAllowCancel(bool allow) { }
        public void SetAskOnCancel(bool ask) { }
        public void ShowImmediately() { }
        public void BeginPart(double percent, string text) => ActionText = text;
        public void EndPart(bool allDone = false) { }
        public void Step(int steps) => Steps += steps;
        public bool Canceled() => IsCanceled;
        public void Dispose() { }
    }
}
