/*
 * Bundles a list of actions for a progress view, with the packet size per action, the total item
 * count, an object type name and a caption.
 */
using Lanvolia.WcfClient.Common.Interfaces;
using System;
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class GenericProgressParameter: IViewParameter
    {
        public object CallingForm { get; set; }

        public List<Action> ActionList { get; set; }

        public int PacketSizePerAction { get; set; }

        public int TotalNumberOfItems { get; set; }

        public string ObjectTypeName { get; set; }

        public string ViewCaption { get; set; }
    }
}
