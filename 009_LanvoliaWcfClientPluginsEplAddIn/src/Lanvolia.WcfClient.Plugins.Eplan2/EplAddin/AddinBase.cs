/*
 * Connects an add-in to EPLAN's add-in calls, each of which returns true and hands its work to
 * abstract members of the derived type T. OnInit fixes the thread's UI language, registers one
 * instance of each concrete action in T's assembly, and hooks the start and project-open events.
 * OnInitGui builds the main menu and, only when it is missing, the toolbar.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Eplan.EplApi.ApplicationFramework;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.Gui;

namespace Lanvolia.WcfClient.Plugins.Eplan2.EplAddin
{
    /// <summary>
    /// Base of the add-in: registers the add-in's actions, its main menu and toolbar with EPLAN and calls the add-in
    /// when EPLAN has started and when a project is opened.
    /// </summary>
    public abstract class AddinBase<T> : IEplAddIn where T : AddinBase<T>
    {
        private const string ProjectOpenEvent = "onActionEnd.String.XPrjActionProjectOpen";
        private const string MainStartEvent = "onMainStart";

        private readonly Eplan.EplApi.ApplicationFramework.EventHandler _projectOpenHandler = new Eplan.EplApi.ApplicationFramework.EventHandler();
        private readonly Eplan.EplApi.ApplicationFramework.EventHandler _mainStartHandler = new Eplan.EplApi.ApplicationFramework.EventHandler();

        /// <summary>Whether EPLAN's start has finished (projects opened before are handled by OnEplanStart).</summary>
        protected bool OnEplanStartEventOccurred { get; private set; }

        /// <summary>The folder the add-in is registered from (where its assembly and files are).</summary>
        public static string GetRegistrationDir()
        {
            return Path.GetDirectoryName(typeof(T).Assembly.Location);
        }

        protected abstract string GetTitle();

        /// <summary>
        /// The first item becomes the menu's own entry and the rest go under it in list order;
        /// mainMenuCaption names the main menu.
        /// </summary>
        protected abstract List<MenuItem> GetMenuItems(out string mainMenuCaption);

        protected abstract string GetToolBarName();

        protected abstract List<ToolBarButtonInfo> GetToolBarButtons();

        /// <summary>
        /// Receives the event's parameter when it is a Project, otherwise the current project,
        /// which can be null.
        /// </summary>
        protected abstract void OnProjectOpen(Project project);

        protected abstract void OnEplanStart();

        protected abstract void OnRegistered();

        protected abstract void OnUnRegistered();

        /// <summary>
        /// Needs at least one entry: OnInit falls back to the first one, and First throws on an
        /// empty sequence.
        /// </summary>
        protected abstract IEnumerable<string> GetSupportedResourceLanguages();

        protected abstract void OnInitialized();

        public bool OnRegister(ref bool bLoadOnStart)
        {
            bLoadOnStart = true;
            OnRegistered();
            return true;
        }

        public bool OnUnregister()
        {
            OnUnRegistered();
            return true;
        }

        /// <summary>Registers the actions of the add-in's assembly and the events it listens to.</summary>
        public bool OnInit()
        {
            // Compares two-letter codes, e.g. culture de-AT gives de. If de is not listed, only
            // the current thread switches to the first supported language.
            if (!GetSupportedResourceLanguages().Contains(Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName))
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(GetSupportedResourceLanguages().First());
            }

            Type[] types;
            try
            {
                // GetTypes throws when any type cannot be loaded; the catch keeps the ones that
                // could.
                types = typeof(T).Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // types that cannot be loaded here (their signatures name assemblies that are missing) are no actions
                types = e.Types.Where(x => x != null).ToArray();
            }

            var actionManager = new ActionManager();
            // Actions with only parameterized or non-public constructors are skipped without
            // notice; each match is created once and registered.
            types
                .Where(x => typeof(IEplAction).IsAssignableFrom(x) && !x.IsAbstract && x.GetConstructor(Type.EmptyTypes) != null)
                .ToList()
                .ForEach(x => actionManager.Register((IEplAction)Activator.CreateInstance(x)));

            _mainStartHandler.SetEvent(MainStartEvent);
            _mainStartHandler.EplEvent += (parameter, name) =>
            {
                OnEplanStartEventOccurred = true;
                OnEplanStart();
            };
            _projectOpenHandler.SetEvent(ProjectOpenEvent);
            // The as cast turns a parameter that is not a Project into null, so the current
            // project is used instead.
            _projectOpenHandler.EplEvent += (parameter, name) => OnProjectOpen(parameter as Project ?? EplanHelper.GetCurrentProject());

            OnInitialized();
            return true;
        }

        /// <summary>Adds the add-in's main menu and toolbar.</summary>
        public bool OnInitGui()
        {
            var items = GetMenuItems(out var mainMenuCaption);
            // An empty list adds no main menu. Otherwise the first item goes to AddMainMenu
            // itself, so its SeparatorBefore is never read, and the others are added under the
            // returned menu id.
            if (items.Any())
            {
                var menu = new Menu();
                var first = items.First();
                var menuId = menu.AddMainMenu(mainMenuCaption, "Help", first.ActionName, first.Caption, first.Description, 1);
                items.Skip(1).ToList().ForEach(x => menu.AddMenuItem(x.Caption, x.ActionName, x.Description, menuId, 1, x.SeparatorBefore, false));
            }

            var toolbar = new Toolbar();
            var toolbarName = GetToolBarName();
            // An existing toolbar of that name keeps its buttons: GetToolBarButtons is then not
            // called, so changed buttons only appear on a newly created toolbar.
            if (!toolbar.ExistsToolbar(toolbarName))
            {
                toolbar.CreateCustomToolbar(toolbarName, Toolbar.Position.Top, 0, 0, false);
                var buttons = GetToolBarButtons();
                for (var i = 0; i < buttons.Count; i++)
                {
                    toolbar.AddButton(toolbarName, i, buttons[i].ActionName, buttons[i].IconPath, buttons[i].Description);
                }
            }
            return true;
        }

        public bool OnExit()
        {
            return true;
        }
    }
}
