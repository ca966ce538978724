/*
 * Registers the three logbook validators with Autofac, each under its own interface.
 */
using Autofac;
using Lanvolia.Common.Validation.Interfaces;

namespace Lanvolia.Common.Validation
{
    public class ValidationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // SingleInstance makes the container share one instance; the validators hold no
            // fields, so no state carries between calls.
            builder.RegisterType<LogbookEntryValidator>().As<ILogbookEntryValidator>().SingleInstance();
            builder.RegisterType<LogbookEntryPermissionValidator>().As<ILogbookEntryPermissionValidator>().SingleInstance();
            builder.RegisterType<LogbookEntityTypeDefaultPermissionValidator>().As<ILogbookEntityTypeDefaultPermissionValidator>().SingleInstance();
        }
    }
}
