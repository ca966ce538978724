namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    /// <summary>
    /// Marks an access to the services of the Lanvolia server. DataAccessModule registers every class that implements it
    /// (through its interfaces) with the service interceptors around each call.
    /// </summary>
    public interface IServiceAccess
    {
    }
}
