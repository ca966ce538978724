// Stand-in of Autofac.Wcf's Autofac.Integration.Wcf (not served by any registry): only UseWcfSafeRelease, which CoreModule calls.
using System.ServiceModel;
using Autofac.Builder;

namespace Autofac.Integration.Wcf
{
    public static class RegistrationExtensions
    {
        /// <summary>
        /// When the lifetime scope releases a channel of this registration, the channel is closed, or aborted when it is faulted
        /// (or when closing fails): a WCF channel must not simply be disposed, Dispose of a faulted channel throws.
        /// </summary>
        public static IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> UseWcfSafeRelease<TLimit, TActivatorData, TRegistrationStyle>(
            this IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> registration)
        {
            return registration.OnRelease(instance => CloseOrAbort(instance as ICommunicationObject));
        }

        private static void CloseOrAbort(ICommunicationObject channel)
        {
            if (channel == null)
            {
                return;
            }

            if (channel.State == CommunicationState.Faulted)
            {
                channel.Abort();
                return;
            }

            try
            {
                channel.Close();
            }
            catch (CommunicationException)
            {
                channel.Abort();
            }
            catch (System.TimeoutException)
            {
                channel.Abort();
            }
        }
    }
}
