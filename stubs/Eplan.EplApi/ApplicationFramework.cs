// Stand-in of the EPLAN API (Eplan.EplApi.ApplicationFramework), which ships with EPLAN only: the add-in and action
// interfaces, and the host's list of registered actions and events.
using System;
using System.Collections.Generic;

namespace Eplan.EplApi.ApplicationFramework
{
    public interface IEplAddIn
    {
        bool OnRegister(ref bool bLoadOnStart);
        bool OnUnregister();
        bool OnInit();
        bool OnInitGui();
        bool OnExit();
    }

    public interface IEplAction
    {
        bool OnRegister(ref string name, ref int ordinal);
        bool Execute(ActionCallingContext ctx);
        void GetActionProperties(ref ActionProperties actionProperties);
    }

    public interface IEplActionEnable
    {
        bool Enabled(string strActionName, ActionCallingContext actionContext);
    }

    public class ActionProperties
    {
        public string Description { get; set; }
    }

    /// <summary>The parameters an action is called with (the add-in's actions take none).</summary>
    public class ActionCallingContext
    {
    }

    /// <summary>The actions the host knows, by name.</summary>
    public class ActionManager
    {
        public static readonly Dictionary<string, IEplAction> Actions = new Dictionary<string, IEplAction>();

        /// <summary>Registers an action under the name it gives in OnRegister.</summary>
        public bool Register(IEplAction action)
        {
            string name = null;
            var ordinal = 0;
            if (!action.OnRegister(ref name, ref ordinal))
            {
                return false;
            }
            Actions[name] = action;
            return true;
        }
    }

    public delegate void EplEventHandler(object parameter, string eventName);

    /// <summary>Calls its handlers when the host raises the event it was set to.</summary>
    public class EventHandler
    {
        private static readonly List<EventHandler> Handlers = new List<EventHandler>();
        private string _name;

        public event EplEventHandler EplEvent;

        public void SetEvent(string name)
        {
            _name = name;
            lock (Handlers)
            {
                Handlers.Add(this);
            }
        }

        /// <summary>The host raises an event (e.g. "onActionEnd.String.XPrjActionProjectOpen").</summary>
        public static void Raise(string name, object parameter)
        {
            List<EventHandler> handlers;
            lock (Handlers)
            {
                handlers = Handlers.FindAll(x => x._name == name);
            }
            handlers.ForEach(x => x.EplEvent?.Invoke(parameter, name));
        }
    }
}
