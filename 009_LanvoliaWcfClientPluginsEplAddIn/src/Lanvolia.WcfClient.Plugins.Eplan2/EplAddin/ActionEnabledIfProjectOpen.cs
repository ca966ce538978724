using Eplan.EplApi.ApplicationFramework;

namespace Lanvolia.WcfClient.Plugins.Eplan2.EplAddin
{
    /// <summary>An action that EPLAN enables only while a project is open.</summary>
    public abstract class ActionEnabledIfProjectOpen<T> : ActionBase<T>, IEplActionEnable where T : ActionEnabledIfProjectOpen<T>
    {
        public bool Enabled(string strActionName, ActionCallingContext actionContext)
        {
            // Depends only on whether a current project exists; the action name and context are
            // ignored.
            return EplanHelper.GetCurrentProject() != null;
        }
    }
}
