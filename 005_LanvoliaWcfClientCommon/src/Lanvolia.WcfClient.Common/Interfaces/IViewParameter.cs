/*
 * A view parameter that carries the form that called the view.
 */
namespace Lanvolia.WcfClient.Common.Interfaces
{
    public interface IViewParameter
    {
        object CallingForm { get; set; }
    }
}
