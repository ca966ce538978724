using Lanvolia.WcfClient.Business.Mapping;

namespace Lanvolia.WcfClient.Business.Services
{
    public class ServiceBase
    {
        #region Constructors

        static ServiceBase()
        {
            MappingConfig.Configure();
        }

        #endregion
    }
}
