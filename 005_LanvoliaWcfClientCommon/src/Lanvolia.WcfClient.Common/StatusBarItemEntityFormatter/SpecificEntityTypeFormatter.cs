/*
 * Base for formatters that turn one entity type T into FormattedEntityDetails. ForType reports T,
 * and the untyped GetDetails casts its argument to T and forwards it to the typed override, so the
 * cast throws for an entity of another type. The data language is read from the user's config
 * once, at construction.
 */
using System;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.StatusBarItemEntityFormatter
{
    public abstract class SpecificEntityTypeFormatter<T> : ISpecificEntityTypeFormatter
    {        
	public abstract FormattedEntityDetails GetDetails(T entity);

	protected SpecificEntityTypeFormatter(IApplicationContextProvider applicationContextProvider)
        {
            this.CurrentDataLanguage = applicationContextProvider.User.ConfigData.Custom.DataLanguage;
        }

        public Type ForType
        {
            get { return typeof(T); }
        }
        
        protected string CurrentDataLanguage { get; private set; }

        public FormattedEntityDetails GetDetails(object entity)
        {
            return GetDetails((T) entity);
        }
    }
}
