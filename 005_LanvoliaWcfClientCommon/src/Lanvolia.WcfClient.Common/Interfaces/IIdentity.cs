/*
 * Base identity: a settable, nullable integer Id.
 */
namespace Lanvolia.WcfClient.Common.Interfaces
{
    public interface IIdentity
    {
        int? Id { get; set; }
    }
}
