/*
 * Prism aggregator event whose payload is the ContactData of a registered user.
 */
using Lanvolia.WcfClient.Common.Entities.Users;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Common.Events.Users
{
    public class UserRegisteredEvent : CompositePresentationEvent<ContactData>
    {
    }
}
