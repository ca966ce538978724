using System;
using Eplan.EplApi.ApplicationFramework;

namespace Lanvolia.WcfClient.Plugins.Eplan2.EplAddin
{
    /// <summary>Base of the add-in's actions: registered in EPLAN under the action class's name.</summary>
    public abstract class ActionBase<T> : IEplAction where T : ActionBase<T>
    {
        /// <summary>
        /// The action is registered under the concrete class name, e.g. a class ExportAction as
        /// "ExportAction".
        /// </summary>
        public static string Name => typeof(T).Name;

        public bool OnRegister(ref string name, ref int ordinal)
        {
            name = Name;
            ordinal = 20;
            return true;
        }

        public void GetActionProperties(ref ActionProperties actionProperties)
        {
            // Read from a public static property named Description on T; without one, or if it is
            // not a string, the description is null.
            actionProperties.Description = typeof(T).GetProperty("Description")?.GetValue(null) as string;
        }

        public abstract bool Execute(ActionCallingContext ctx);

        /// <summary>Runs the action; an exception is reported to the user instead of reaching EPLAN.</summary>
        protected bool Execute(Func<bool> action)
        {
            try
            {
                // An exception is reported through ExceptionsHelper and the action returns false.
                return action();
            }
            catch (Exception ex)
            {
                ExceptionsHelper.HandleException(ex);
                return false;
            }
        }
    }
}
