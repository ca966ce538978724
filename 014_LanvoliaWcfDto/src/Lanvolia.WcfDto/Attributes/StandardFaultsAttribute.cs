/*
 * A WCF contract behavior, placed on a service interface, that adds a fixed set of session,
 * authentication and permission fault types to every operation of that contract. WCF calls
 * Validate on contract behaviors before the endpoint starts. There the nested loop gives each
 * operation one FaultDescription per entry in Faults, built by MakeFault. The other three
 * IContractBehavior hooks are empty, so the behavior changes only the contract description and
 * leaves the client and dispatch runtimes alone.
 */
using System;
using System.ComponentModel;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using SessionTimedOutFault = Lanvolia.WcfDto.Faults.SessionTimedOutFault;
using NotAuthenticatedFault = Lanvolia.WcfDto.Faults.NotAuthenticatedFault;
using GlobalPermissionDoesNotExistFault = Lanvolia.WcfDto.Faults.GlobalPermissionDoesNotExistFault;
using ManufacturerPermissionDoesNotExistFault = Lanvolia.WcfDto.Faults.ManufacturerPermissionDoesNotExistFault;
using NodePermissionDoesNotExistFault = Lanvolia.WcfDto.Faults.NodePermissionDoesNotExistFault;

namespace Lanvolia.WcfDto.Attributes
{
    [AttributeUsage(AttributeTargets.Interface, AllowMultiple = false, Inherited = true)]
    public class StandardFaultsAttribute : Attribute, IContractBehavior
    {
        /// <summary>
        /// Fault detail types added to each operation, in this order. A type added here becomes a
        /// declared fault of every operation on any interface carrying this attribute.
        /// </summary>
        private static readonly Type[] Faults =
        {
            typeof(SessionTimedOutFault),
            typeof(NotAuthenticatedFault),
            typeof(GlobalPermissionDoesNotExistFault),
            typeof(ManufacturerPermissionDoesNotExistFault),
            typeof(NodePermissionDoesNotExistFault)
        };

        public void AddBindingParameters(ContractDescription contractDescription, ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }
        public void ApplyClientBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }
        public void ApplyDispatchBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, DispatchRuntime dispatchRuntime) { }

        public void Validate(ContractDescription contractDescription, ServiceEndpoint endpoint)
        {
            // Add the standard faults to every operation
            foreach (var operation in contractDescription.Operations)
            {
                foreach (Type faultType in Faults)
                {
                    // No check is made for a fault of the same type that the operation already
                    // declares, so such an operation ends up with a second description for it.
                    operation.Faults.Add(MakeFault(faultType));
                }
            }
        }

        private static FaultDescription MakeFault(Type detailType)
        {
            // The constructor argument is the fault action. It is the DescriptionAttribute text
            // when the type has one, otherwise the type name. Name is always the type name. For
            // example, SessionTimedOutFault has no DescriptionAttribute, so both its action and
            // its Name are "SessionTimedOutFault".
            string name = detailType.Name;
            var desc = (DescriptionAttribute)Attribute.GetCustomAttribute(detailType, typeof(DescriptionAttribute));
            if (desc != null)
                name = desc.Description;

            return new FaultDescription(name) { DetailType = detailType, Name = detailType.Name };
        }
    }
}
