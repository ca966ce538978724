namespace Lanvolia.WcfDto.ServiceContract
{
    /// <summary>
    ///     The base of every wcf service contract of the Lanvolia server.
    /// </summary>
    public interface IContract
    {
    }
}
