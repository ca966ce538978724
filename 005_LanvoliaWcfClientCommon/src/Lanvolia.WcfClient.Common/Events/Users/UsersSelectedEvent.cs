/*
 * Prism aggregator event whose payload is a List of User, carrying every selected user.
 */
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common.Entities.Users;

namespace Lanvolia.WcfClient.Common.Events.Users
{
    public class UsersSelectedEvent : CompositePresentationEvent<List<User>>
    {
    }
}
