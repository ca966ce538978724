/*
 * Acts as a Castle DynamicProxy interceptor around the service accesses. Intercept lets the call
 * proceed and turns a FaultException thrown at once into the client's exception through Translate;
 * for a method that answers a Task, it puts a task from TaskPolicy.Apply in place of the original,
 * so that a failure arriving later goes through the same translation. Translate looks up the
 * fault's detail type in a table filled once by the static constructor, and each entry builds the
 * exception from the detail, the message, the stack trace and the fault. Usage data in a detail is
 * turned into client entities by an AutoMapper mapper.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using AutoMapper;
using Castle.DynamicProxy;
using Lanvolia.WcfClient.Common.Entities.Companies;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.Faults;

namespace Lanvolia.WcfClient.DataAccess.Aspects
{
    /// <summary>
    /// The exception policy of the service accesses: a fault the server answers a call with comes back to the caller as the
    /// client's exception for that fault (Lanvolia.WcfClient.Common.Exceptions), carrying the fault's data; any other fault
    /// (an unexpected error on the server) as a ServerException. The fault stays the inner exception.
    /// Calls that answer a Task get the same policy when the task fails.
    /// </summary>
    public class ExceptionPolicyInterceptor : IInterceptor
    {
        /// <summary>
        /// Keyed by the exact runtime type of the fault detail, so a detail of a derived type not
        /// registered itself falls back to ServerException. It is filled only in the static
        /// constructor and only read afterwards.
        /// </summary>
        private static readonly Dictionary<Type, Func<object, string, string, FaultException, Exception>> Policy =
            new Dictionary<Type, Func<object, string, string, FaultException, Exception>>();

        /// <summary>
        /// The Map calls for the usage types below rely on these six DTO-to-entity maps; a usage
        /// DTO without a map here would make its translation throw.
        /// </summary>
        private static readonly IMapper Mapper = new MapperConfiguration(cfg =>
        {
            cfg.CreateMap<CompanyUsageDto, CompanyUsage>();
            cfg.CreateMap<DeviceClassUsageDto, DeviceClassUsage>();
            cfg.CreateMap<DeviceDocumentUsageDto, DeviceDocumentUsage>();
            cfg.CreateMap<DeviceUsageDto, DeviceUsage>();
            cfg.CreateMap<ManufacturerUsageDto, ManufacturerUsage>();
            cfg.CreateMap<NodeUsageDto, NodeUsage>();
        }).CreateMapper();

        /// <summary>
        /// Runs once, before the class is first used. A second Add for the same fault type throws
        /// ArgumentException from Dictionary.Add, which surfaces as a TypeInitializationException
        /// on the first use of the class.
        /// </summary>
        static ExceptionPolicyInterceptor()
        {
            Add<CatalogArticlePropertyDefinitionKeyNameAlreadyExistsFault>((f, m, s, e) => new CatalogArticlePropertyDefinitionKeyNameAlreadyExistsException(m, s, e));
            Add<CatalogArticlePropertyDefinitionPropertyNameAlreadyExistsFault>((f, m, s, e) => new CatalogArticlePropertyDefinitionPropertyNameAlreadyExistsException(m, s, e));
            // Each lambda passes the message, the stack trace and the fault first, then the
            // detail's own data; usage DTOs are converted to the client's usage entities on the
            // way.
            Add<CompanyIsStillInUseFault>((f, m, s, e) => new CompanyIsStillInUseException(m, s, e, Map<CompanyUsage>(f.CompanyUsage)));
            Add<CurrentDeviceIsAlreadyDefinedAsPredecessorFault>((f, m, s, e) => new CurrentDeviceIsAlreadyDefinedAsPredecessorException(m, s, e));
            Add<DeviceClassIsStillInUseFault>((f, m, s, e) => new DeviceClassIsStillInUseException(m, s, e, f.DeviceClassId, Map<DeviceClassUsage>(f.DeviceClassUsage)));
            Add<DeviceDocumentIsStillInUseFault>((f, m, s, e) => new DeviceDocumentIsStillInUseException(m, s, e, Map<DeviceDocumentUsage>(f.DeviceDocumentUsage)));
            Add<DeviceDocumentLinksAreNotUniqueFault>((f, m, s, e) => new DeviceDocumentLinksAreNotUniqueException(m, s, e));
            Add<DeviceHasNoUniqueManufacturerAndArticleNumberFault>((f, m, s, e) => new DeviceHasNoUniqueManufacturerAndArticleNumberException(m, s, e));
            Add<DeviceIsAlreadyApprovedByUniversalApprovalFault>((f, m, s, e) => new DeviceIsAlreadyApprovedByUniversalApprovalException(m, s, e, f.NodeId, f.DeviceId));
            Add<DeviceIsAlreadyUsedInADeviceGroupFault>((f, m, s, e) => new DeviceIsAlreadyUsedInADeviceGroupException(m, s, e));
            Add<DeviceIsStillInUseFault>((f, m, s, e) => new DeviceIsStillInUseException(m, s, e, Map<DeviceUsage>(f.DeviceUsage)));
            Add<DeviceTypeIsStillInUseFault>((f, m, s, e) => new DeviceTypeIsStillInUseException(m, s, e, f.DeviceTypeId));
            // The permission function value of the fault is converted to the client's enum through
            // the same mapper.
            Add<GlobalPermissionDoesNotExistFault>((f, m, s, e) => new GlobalPermissionDoesNotExistException(m, s, e, f.UserId, Map<GlobalPermissionFunction>(f.GlobalPermissionFunction)));
            Add<MailDomainCouldNotBeParsedFault>((f, m, s, e) => new MailDomainCouldNotBeParsedException(m, s, e));
            Add<ManufacturerHasNoPremiumStatusFault>((f, m, s, e) => new ManufacturerHasNoPremiumStatusException(m, s, e));
            Add<ManufacturerIsStillInUseFault>((f, m, s, e) => new ManufacturerIsStillInUseException(m, s, e, Map<ManufacturerUsage>(f.ManufacturerUsage)));
            Add<ManufacturerNameAlreadyExistsFault>((f, m, s, e) => new ManufacturerNameAlreadyExistsException(m, s, e));
            Add<ManufacturerNameMappingAlreadyExistsFault>((f, m, s, e) => new ManufacturerNameMappingAlreadyExistsException(m, s, e));
            Add<ManufacturerPermissionDoesNotExistFault>((f, m, s, e) => new ManufacturerPermissionDoesNotExistException(m, s, e, f.ManufacturerId, f.UserId, Map<ManufacturerPermissionFunction>(f.ManufacturerPermissionFunction)));
            Add<NoPersonsResponsibleForDeviceAreFoundFault>((f, m, s, e) => new NoPersonsResponsibleForDeviceAreFoundException(m, s, e));
            Add<NoPersonsResponsibleForManufacturersAreFoundFault>((f, m, s, e) => new NoPersonsResponsibleForManufacturersAreFoundException(m, s, e));
            Add<NoPersonsResponsibleForNodeAreFoundFault>((f, m, s, e) => new NoPersonsResponsibleForNodeAreFoundException(m, s, e));
            Add<NodeDeviceLinkAlreadyExistsFault>((f, m, s, e) => new NodeDeviceLinkAlreadyExistsException(m, s, e));
            Add<NodeIsStillInUseAndCannotBeDeletedFault>((f, m, s, e) => new NodeIsStillInUseAndCannotBeDeletedException(m, s, e, Map<NodeUsage>(f.NodeUsage)));
            Add<NodeIsStillInUseButCanBeDeletedFault>((f, m, s, e) => new NodeIsStillInUseButCanBeDeletedException(m, s, e, Map<NodeUsage>(f.NodeUsage)));
            Add<NodePermissionDoesNotExistFault>((f, m, s, e) => new NodePermissionDoesNotExistException(m, s, e, f.NodeId, f.UserId, Map<NodePermissionFunction>(f.NodePermissionFunction)));
            Add<NotAllowedForUsersWithFreemailDomainFault>((f, m, s, e) => new NotAllowedForUsersWithFreemailDomainException(m, s, e));
            Add<NotAuthenticatedFault>((f, m, s, e) => new NotAuthenticatedException(m, s, e));
            Add<PasswordCannotBeChangedForGuestUserFault>((f, m, s, e) => new PasswordCannotBeChangedForGuestUserException(m, s, e));
            Add<PasswordDoesNotMatchSecurityPolicyFault>((f, m, s, e) => new PasswordDoesNotMatchSecurityPolicyException(m, s, e));
            Add<PasswordIsExpiredFault>((f, m, s, e) => new PasswordIsExpiredException(m, s, e));
            Add<PasswordIsInvalidFault>((f, m, s, e) => new PasswordIsInvalidException(m, s, e));
            Add<PasswordIsNotYetExpiredFault>((f, m, s, e) => new PasswordIsNotYetExpiredException(m, s, e));
            Add<PasswordIsTooNewToBeChangedFault>((f, m, s, e) => new PasswordIsTooNewToBeChangedException(m, s, e));
            Add<QueryReturnsTooManyPartsListItemsFault>((f, m, s, e) => new QueryReturnsTooManyPartsListItemsException(m, s, e, f.MaximalAmountOfPartsListItems));
            Add<SessionTimedOutFault>((f, m, s, e) => new SessionTimedOutException(m, s, e));
            Add<TargetUniversalApprovalsStillExistFault>((f, m, s, e) => new TargetUniversalApprovalsStillExistException(m, s, e, f.ReferenceUniversalApprovalId));
            Add<TokenDoesNotExistFault>((f, m, s, e) => new TokenDoesNotExistException(m, s, e, f.TokenValue));
            Add<TokenIsExpiredOrInactiveFault>((f, m, s, e) => new TokenIsExpiredOrInactiveException(m, s, e));
            Add<UserAccountWasAutomaticallyDisabledFault>((f, m, s, e) => new UserAccountWasAutomaticallyDisabledException(m, s, e));
            Add<UserIsUnknownFault>((f, m, s, e) => new UserIsUnknownException(m, s, e));
            Add<UserNameIsNotUniqueFault>((f, m, s, e) => new UserNameIsNotUniqueException(m, s, e));
        }

        public void Intercept(IInvocation invocation)
        {
            try
            {
                // Only FaultException, including FaultException<T>, is caught; other errors such
                // as timeouts or communication failures reach the caller unchanged.
                invocation.Proceed();
            }
            catch (FaultException exception)
            {
                throw Translate(exception);
            }

            // An async call returns its task without throwing, so faults show up only when the
            // task fails. The task is replaced by one from TaskPolicy.Apply, given the method's
            // declared return type and a translator that leaves anything other than a
            // FaultException unchanged.
            var task = invocation.ReturnValue as Task;
            if (task != null)
            {
                invocation.ReturnValue = TaskPolicy.Apply(task, invocation.Method.ReturnType, e => e is FaultException ? Translate((FaultException)e) : e);
            }
        }

        /// <summary>
        /// The client's exception for a fault the server answered with.
        /// </summary>
        public static Exception Translate(FaultException exception)
        {
            Type faultType = exception.GetType();
            // Only FaultException<T> carries a Detail. Because T is known only at run time, the
            // Detail property is read by reflection; a plain FaultException goes straight to the
            // ServerException at the end.
            if (faultType.IsGenericType && faultType.GetGenericTypeDefinition() == typeof(FaultException<>))
            {
                object detail = faultType.GetProperty("Detail").GetValue(exception);
                Func<object, string, string, FaultException, Exception> create;
                // A null detail skips the lookup and, not being an ExceptionDetail either, ends in
                // the generic ServerException.
                if (detail != null && Policy.TryGetValue(detail.GetType(), out create))
                {
                    return create(detail, exception.Message, exception.StackTrace, exception);
                }

                // ExceptionDetail is what WCF sends when the server includes exception details in
                // faults; its message and stack trace are the server's own, not those of the fault
                // wrapper.
                var exceptionDetail = detail as ExceptionDetail;
                if (exceptionDetail != null)
                {
                    return new ServerException(exceptionDetail.Message, exceptionDetail.StackTrace, exception);
                }
            }

            // Example: a plain FaultException, or a FaultException<T> whose detail type is not in
            // the table, becomes a ServerException with the fault's message and stack trace.
            return new ServerException(exception.Message, exception.StackTrace, exception);
        }

        private static void Add<TFault>(Func<TFault, string, string, FaultException, Exception> create)
        {
            // The wrapper casts the detail from object back to TFault, so each lambda can read the
            // typed fault's properties; the key typeof(TFault) must be exactly the detail's
            // runtime type for the lookup to find it.
            Policy.Add(typeof(TFault), (fault, message, stackTrace, exception) => create((TFault)fault, message, stackTrace, exception));
        }

        private static T Map<T>(object source)
        {
            // AutoMapper picks the map by the source's runtime type and the target type T.
            return Mapper.Map<T>(source);
        }
    }
}
