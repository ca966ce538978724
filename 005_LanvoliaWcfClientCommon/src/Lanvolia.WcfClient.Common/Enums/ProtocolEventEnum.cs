/*
 * Events a protocol can record, mostly about tasks. Each event is one number, from TaskCreated (1)
 * to InquiryTaskCreated (9), and Undefined is zero.
 */
using System;

namespace Lanvolia.WcfClient.Common.Enums
{
    [Flags]
    public enum ProtocolEvent
    {
        Undefined                   = 0,
        TaskCreated                 = 1,
        CommentChanged              = 2,
        StatusChanged               = 3,
        RecipientAdded              = 4,
        RecipientDeleted            = 5,
        ForwardedToNode             = 6,
        SenderUserChanged           = 7,
        NodeDeviceLinkCouldNotBeCreated = 8,
        InquiryTaskCreated          =9,
    }
}
