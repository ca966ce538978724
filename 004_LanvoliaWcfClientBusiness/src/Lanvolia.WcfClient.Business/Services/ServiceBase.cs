using System;
using Lanvolia.WcfClient.Business.Mapping;

namespace Lanvolia.WcfClient.Business.Services
{
    public class ServiceBase
    {
        #region Constructors

        /// <summary>
        /// Runs once before any service derived from this class is first used, so every Mapper call
        /// in those services sees the configuration.
        /// </summary>
        static ServiceBase()
        {
            MappingConfig.Configure();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs the function and returns its result; an exception of the given type is swallowed and gives the default result.
        /// </summary>
        protected static TResult IgnoreSpecificException<TException, TResult>(Func<TResult> func)
            where TException : Exception
        {
            try
            {
                return func();
            }
            catch (TException)
            {
                return default(TResult);
            }
        }

        #endregion
    }
}
