using System.Collections.Generic;
using System.ServiceModel;
using Lanvolia.WcfDto.Attributes;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Faults;

namespace Lanvolia.WcfDto.ServiceContract
{
	/// <summary>
	/// WCF Task Service
	/// </summary>
	[ServiceContract]
	[StandardFaults]
	public interface IWcfTaskService : IContract
	{
		#region methods

		/// <summary>
		/// WCF builds the request message element names from parameter names. Renaming
		/// taskFilterRequest, or any parameter in this contract, therefore changes the wire format
		/// and breaks clients compiled against the old contract. Operation names must be unique
		/// within a WCF contract, so an overload would need its own Name on OperationContract.
		/// </summary>
		[OperationContract]
		IList<TaskDto> GetFilteredTasks( TaskFilterRequestDto taskFilterRequest );

		/// <summary>
		/// This operation takes no arguments, so the request carries no filter. Any narrowing of
		/// the result has to come from the service side, not from the caller.
		/// </summary>
		[OperationContract]
		IList<TaskDto> GetOpenTasks();

		/// <summary>
		/// This operation declares no FaultContract of its own. A typed fault for a missing id
		/// would need one added here, as the Create operations further down declare theirs.
		/// </summary>
		[OperationContract]
		TaskDto GetTaskById( int id );

		/// <summary>
		/// Entries come back as TaskCommentDto. The matching write operation, AddTaskProtocolEntry,
		/// takes only a plain string.
		/// </summary>
		[OperationContract]
		IList<TaskCommentDto> GetProtocolEntriesForTask( int taskId );

		/// <summary>
		/// The operation returns void but is not marked IsOneWay. The caller still waits for the
		/// reply and receives any fault the service raises. The parameter order and names taskId
		/// and comment form part of the message.
		/// </summary>
		[OperationContract]
		void AddTaskProtocolEntry( int taskId, string comment );

		/// <summary>
		/// A null list reaches the service as null, which is distinct from an empty list, so both
		/// cases arrive as sent. The call is request-reply like every operation here, so a failure
		/// is reported to the caller.
		/// </summary>
		[OperationContract]
		void MarkTasksAsRead( IList<int> taskIds );

		/// <summary>
		/// This is the counterpart of MarkTasksAsRead, with the same list shape and the same
		/// null-versus-empty distinction on the wire.
		/// </summary>
		[OperationContract]
		void MarkTasksAsUnread( IList<int> taskIds );

		/// <summary>
		/// Unlike the Create operations for individual tasks, which all return void, this one
		/// returns an int to the caller. Changing the return type breaks existing clients.
		/// </summary>
		[OperationContract]
		int CreateConsolidateApprovalTasksJob();

		/// <summary>
		/// The taskId parameter is a single id, unlike the list-based operations. The result is a
		/// list of RelatedInquiryTaskDto, and may be empty.
		/// </summary>
		[OperationContract]
		IList<RelatedInquiryTaskDto> GetInquiryTasksFor( int taskId );

		#region DeviceTasks

		/// <summary>
		/// Device-Task anlegen
		/// </summary>
		/// <param name="createDeviceTaskRequest"></param>
		[OperationContract]
		void CreateDeviceTask( CreateDeviceTaskRequestDto createDeviceTaskRequest );

		/// <summary>
		/// Mehrere Device-Tasks freigeben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void CommitMultipleDeviceTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere Device-Tasks zur Bearbeitung an Empfänger verschieben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void SendToRecipientMultipleDeviceTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere Device-Tasks zur Bearbeitung an Sender verschieben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void SendToSenderMultipleDeviceTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere Device-Tasks stornieren (unguelutg machen)
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void CancelMultipleDeviceTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere Device-Tasks um Empfänger erweitern
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		/// <param name="recipientIds"></param>
		[OperationContract]
		void AddRecipientsMultipleDeviceTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds );

		/// <summary>
		/// Mehrere Device-Tasks um Empfänger entfernen
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		/// <param name="recipientIds"></param>
		[OperationContract]
		void RemoveRecipientsMultipleDeviceTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds );

		#endregion

		#region RequestArticleTask

		/// <summary>
		/// Request-Device-Task anlegen
		/// </summary>
		/// <param name="createRequestDeviceTask"></param>
		[OperationContract]
		[FaultContract( typeof( NoPersonsResponsibleForNodeAreFoundFault ) )]
		[FaultContract( typeof( DeviceHasNoUniqueManufacturerAndArticleNumberFault ) )]
		[FaultContract( typeof( DeviceIsAlreadyApprovedByUniversalApprovalFault ) )]
		void CreateRequestDeviceTask( CreateRequestDeviceTaskRequestDto createRequestDeviceTask );

		/// <summary>
		/// Mehrere Request-Device-Tasks freigeben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		[FaultContract( typeof( NoPersonsResponsibleForDeviceAreFoundFault ) )]
		void CommitMultipleRequestDeviceTasks( IList<UpdateRequestDeviceTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere Request-Device-Tasks zur Bearbeitung an Empfänger verschieben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void SendToRecipientMultipleRequestDeviceTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere Request-Device-Tasks zur Bearbeitung an Sender verschieben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void SendToSenderMultipleRequestDeviceTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere Request-Device-Tasks stornieren (unguelutg machen)
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		[FaultContract( typeof( DeviceIsStillInUseFault ) )]
		void CancelMultipleRequestDeviceTasks( IList<CancelRequestDeviceTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere Request-Device-Tasks um Empfänger erweitern
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		/// <param name="recipientIds"></param>
		[OperationContract]
		void AddRecipientsMultipleRequestDeviceTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds );

		/// <summary>
		/// Mehrere Request-Device-Tasks um Empfänger entfernen
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		/// <param name="recipientIds"></param>
		[OperationContract]
		void RemoveRecipientsMultipleRequestDeviceTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds );

		/// <summary>
		/// Mehrere Request-Device-Tasks ablehnen
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		[FaultContract( typeof( DeviceIsStillInUseFault ) )]
		void RejectMultipleRequestDeviceTasks( IList<RejectRequestDeviceTaskRequestDto> updateTaskRequestDtos );

		#endregion

		#region ManufacturerTasks

		/// <summary>
		/// Request-Manufacturer-Task anlegen
		/// </summary>
		/// <param name="createRequestManufacturerTask"></param>
		[OperationContract]
		[FaultContract( typeof( ManufacturerNameAlreadyExistsFault ) )]
		[FaultContract( typeof( NoPersonsResponsibleForManufacturersAreFoundFault ) )]
		[FaultContract( typeof( ManufacturerNameMappingAlreadyExistsFault ) )]
		void CreateRequestManufacturerTask( CreateRequestManufacturerTaskRequestDto createRequestManufacturerTask );

		/// <summary>
		/// Mehrere Request-Manufacturer-Tasks freigeben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		[FaultContract( typeof( ManufacturerNameAlreadyExistsFault ) )]
		[FaultContract( typeof( ManufacturerNameMappingAlreadyExistsFault ) )]
		void CommitMultipleRequestManufacturerTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere Request-Manufacturer-Tasks zur Bearbeitung an Empfänger verschieben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void SendToRecipientMultipleRequestManufacturerTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere Request-Manufacturer-Tasks zur Bearbeitung an Sender verschieben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void SendToSenderMultipleRequestManufacturerTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere Request-Manufacturer-Tasks stornieren (unguelutg machen)
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void CancelMultipleRequestManufacturerTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere Request-Manufacturer-Tasks um Empfänger erweitern
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		/// <param name="recipientIds"></param>
		[OperationContract]
		void AddRecipientsMultipleRequestManufacturerTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds );

		/// <summary>
		/// Mehrere Request-Manufacturer-Tasks um Empfänger entfernen
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		/// <param name="recipientIds"></param>
		[OperationContract]
		void RemoveRecipientsMultipleRequestManufacturerTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds );

		/// <summary>
		/// Mehrere Request-Manufacturer-Tasks ablehnen
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void RejectMultipleRequestManufacturerTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );
		#endregion

		#region NodePermissionTasks

		/// <summary>
		/// Request-NodePermission-Task anlegen
		/// </summary>
		/// <param name="createNodePermissionTask"></param>
		[OperationContract]
		[FaultContract( typeof( NoPersonsResponsibleForNodeAreFoundFault ) )]
		void CreateRequestNodePermissionTask( CreateNodePermissionTaskRequestDto createNodePermissionTask );

		/// <summary>
		/// Mehrere Request-NodePermission-Tasks freigeben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void CommitMultipleRequestNodePermissionTasks( IList<UpdateNodePermissionTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere Request-NodePermission-Tasks zur Bearbeitung an Empfänger verschieben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void SendToRecipientMultipleRequestNodePermissionTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere Request-NodePermission-Tasks zur Bearbeitung an Sender verschieben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void SendToSenderMultipleRequestNodePermissionTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere Request-NodePermission-Tasks stornieren (unguelutg machen)
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void CancelMultipleRequestNodePermissionTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere Request-NodePermission-Tasks weiterleiten
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		[FaultContract( typeof( NoPersonsResponsibleForNodeAreFoundFault ) )]
		void ForwardToNodeMultipleRequestNodePermissionTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos, int nodeId);

		/// <summary>
		/// Mehrere Request-NodePermission-Tasks um Empfänger erweitern
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		/// <param name="recipientIds"></param>
		[OperationContract]
		void AddRecipientsMultipleRequestNodePermissionTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds );

		/// <summary>
		/// Mehrere Request-NodePermission-Tasks um Empfänger entfernen
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		/// <param name="recipientIds"></param>
		[OperationContract]
		void RemoveRecipientsMultipleRequestNodePermissionTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds );

		/// <summary>
		/// Mehrere Request-NodePermission-Tasks ablehnen
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void RejectMultipleRequestNodePermissionTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );
		#endregion

		#region MFL-Tasks

		/// <summary>
		/// MFL-Task anlegen
		/// </summary>
		/// <param name="createMflTaskRequestDto"></param>
		[OperationContract]
		[FaultContract( typeof( NoPersonsResponsibleForNodeAreFoundFault ) )]
		[FaultContract( typeof( DeviceIsAlreadyApprovedByUniversalApprovalFault ) )]
		[FaultContract( typeof( ManufacturerHasNoPremiumStatusFault ) )]
		void CreateMflTask( CreateMflTaskRequestDto createMflTaskRequestDto );

		/// <summary>
		/// Mehrere MFL-Tasks freigeben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		[FaultContract( typeof( NodeDeviceLinkAlreadyExistsFault ) )]
		void CommitMultipleMflTasks( IList<UpdateMflTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere MFL-Tasks zur Bearbeitung an Empfänger verschieben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void SendToRecipientMultipleMflTasks( IList<UpdateMflTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere MFL-Tasks zur Bearbeitung an Sender verschieben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void SendToSenderMultipleMflTasks( IList<UpdateMflTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere MFL-Tasks stornieren (unguelutg machen)
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		[FaultContract( typeof ( DeviceIsStillInUseFault ) )]
		void CancelMultipleMflTasks( IList<CancelMflTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere MFL-Tasks weiterleiten
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		/// <param name="nodeId"></param>
		[OperationContract]
		[FaultContract( typeof( NoPersonsResponsibleForNodeAreFoundFault ) )]
		void ForwardToNodeMultipleMflTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos, int nodeId );

		/// <summary>
		/// Mehrere MFL-Tasks um Empfänger erweitern
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		/// <param name="recipientIds"></param>
		[OperationContract]
		void AddRecipientsMultipleMflTasks( IList<UpdateMflTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds );

		/// <summary>
		/// Mehrere MFL-Tasks um Empfänger entfernen
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		/// <param name="recipientIds"></param>
		[OperationContract]
		void RemoveRecipientsMultipleMflTasks( IList<UpdateMflTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds );

		/// <summary>
		/// Mehrere MFL-Tasks ablehnen
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		[FaultContract( typeof( DeviceIsStillInUseFault ) )]
		void RejectMultipleMflTasks( IList<RejectMflTaskRequestDto> updateTaskRequestDtos );
		#endregion

		#region ProjectTasks

		/// <summary>
		/// ProjectTask anlegen
		/// </summary>
		/// <param name="createProjectTaskRequestDto"></param>
		[OperationContract]
		[FaultContract( typeof( NoPersonsResponsibleForNodeAreFoundFault ) )]
		[FaultContract( typeof( DeviceIsAlreadyApprovedByUniversalApprovalFault ) )]
		void CreateProjectTask( CreateProjectTaskRequestDto createProjectTaskRequestDto );

		/// <summary>
		/// Mehrere ProjectTasks freigeben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		[FaultContract( typeof( NodeDeviceLinkAlreadyExistsFault ) )]
		void CommitMultipleProjectTasks( IList<UpdateProjectTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere ProjectTasks zur Bearbeitung an Empfänger verschieben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void SendToRecipientMultipleProjectTasks( IList<UpdateProjectTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere ProjectTasks zur Bearbeitung an Sender verschieben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void SendToSenderMultipleProjectTasks( IList<UpdateProjectTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere ProjectTasks stornieren (unguelutg machen)
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		[FaultContract( typeof( DeviceIsStillInUseFault ) )]
		void CancelMultipleProjectTasks( IList<CancelProjectTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere ProjectTasks weiterleiten
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		/// <param name="nodeId"></param>
		[OperationContract]
		[FaultContract( typeof( NoPersonsResponsibleForNodeAreFoundFault ) )]
		void ForwardToNodeMultipleProjectTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos, int nodeId );

		/// <summary>
		/// Mehrere ProjectTasks um Empfänger erweitern
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		/// <param name="recipientIds"></param>
		[OperationContract]
		void AddRecipientsMultipleProjectTasks( IList<UpdateProjectTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds );

		/// <summary>
		/// Mehrere ProjectTasks um Empfänger entfernen
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		/// <param name="recipientIds"></param>
		[OperationContract]
		void RemoveRecipientsMultipleProjectTasks( IList<UpdateProjectTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds );

		/// <summary>
		/// Mehrere Project-Tasks ablehnen
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		[FaultContract( typeof( DeviceIsStillInUseFault ) )]
		void RejectMultipleProjectTasks( IList<RejectProjectTaskRequestDto> updateTaskRequestDtos );
		#endregion

		#region QsTasks

		/// <summary>
		/// Mehrere QsTasks freigeben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void CommitMultipleQsTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere QsTasks zur Bearbeitung an Empfänger verschieben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void SendToRecipientMultipleQsTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere QsTasks zur Bearbeitung an Sender verschieben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void SendToSenderMultipleQsTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere QsTasks stornieren (unguelutg machen)
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void CancelMultipleQsTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere QsTasks abschliessen (erledigt schliessen)
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void CloseMultipleQsTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere QsTasks um Empfänger erweitern
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		/// <param name="recipientIds"></param>
		[OperationContract]
		void AddRecipientsMultipleQsTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds );

		/// <summary>
		/// Mehrere QsTasks um Empfänger entfernen
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		/// <param name="recipientIds"></param>
		[OperationContract]
		void RemoveRecipientsMultipleQsTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds );

		/// <summary>
		/// Mehrere QsTasks ablehnen
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void RejectMultipleQsTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );
		#endregion

		#region TokenTasks

		/// <summary>
		/// TokenTask anlegen
		/// </summary>
		/// <param name="createTokenTaskRequestDto"></param>
		[OperationContract]
		void CreateTokenTask( CreateTokenTaskRequestDto createTokenTaskRequestDto );

		/// <summary>
		/// Mehrere TokenTasks freigeben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void CommitMultipleTokenTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere TokenTasks zur Bearbeitung an Empfänger verschieben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void SendToRecipientMultipleTokenTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere TokenTasks zur Bearbeitung an Sender verschieben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void SendToSenderMultipleTokenTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere TokenTasks stornieren (unguelutg machen)
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void CancelMultipleTokenTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere TokenTasks um Empfänger erweitern
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		/// <param name="recipientIds"></param>
		[OperationContract]
		void AddRecipientsMultipleTokenTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds );

		/// <summary>
		/// Mehrere TokenTasks um Empfänger entfernen
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		/// <param name="recipientIds"></param>
		[OperationContract]
		void RemoveRecipientsMultipleTokenTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds );

		/// <summary>
		/// Mehrere TokenTasks ablehnen
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void RejectMultipleTokenTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );
		#endregion

		#region PartsListNotificationTasks

		/// <summary>
		/// Mehrere MFL-Benachrichtigungstask anlegen
		/// </summary>
		/// <param name="createPartsListNotificationTaskRequestDto"></param>
		[OperationContract]
		void CreateMultiplePartsListNotificationTasks( IList<CreatePartsListNotificationTaskRequestDto> createPartsListNotificationTaskRequestDto );

		/// <summary>
		/// Mehrere MFL-Benachrichtigungstask freigeben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void CommitMultiplePartsListNotificationTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere MFL-Benachrichtigungstask zur Bearbeitung an Empfänger verschieben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void SendToRecipientMultiplePartsListNotificationTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere MFL-Benachrichtigungstask zur Bearbeitung an Sender verschieben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void SendToSenderMultiplePartsListNotificationTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere MFL-Benachrichtigungstask stornieren (unguelutg machen)
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void CancelMultiplePartsListNotificationTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere MFL-Benachrichtigungstask um Empfänger erweitern
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		/// <param name="recipientIds"></param>
		[OperationContract]
		void AddRecipientsMultiplePartsListNotificationTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos, System.Collections.Generic.List<int> recipientIds );

		/// <summary>
		/// Mehrere MFL-Benachrichtigungstask um Empfänger entfernen
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		/// <param name="recipientIds"></param>
		[OperationContract]
		void RemoveRecipientsMultiplePartsListNotificationTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds );

		/// <summary>
		/// Mehrere MFL-Benachrichtigungstask ablehnen
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void RejectMultiplePartsListNotificationTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );
		#endregion

		#region task-node updates
		/// <summary>
		/// Method that update the node for all Tasks where it is necessary
		/// </summary>
		/// <param name="taskId"></param>
		/// <param name="nodeId"></param>
		[OperationContract]
		void UpdateNodeInProjectTask( int taskId, int nodeId );

		/// <summary>
		/// UPdate Node for the Mfl-Task with the given id
		/// </summary>
		/// <param name="taskId"></param>
		/// <param name="nodeId"></param>
		[OperationContract]
		void UpdateNodeInMflTask( int taskId, int nodeId );

		#endregion

		#region InquiryTasks

		/// <summary>
		/// Create Inquiry Task
		/// </summary>
		/// <param name="createInquiryTaskRequest"></param>
		[OperationContract]
		void CreateInquiryTask( CreateInquiryTaskRequestDto createInquiryTaskRequest );

		/// <summary>
		/// Mehrere Inquiry-Tasks freigeben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void CommitMultipleInquiryTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere Inquiry-Tasks zur Bearbeitung an Empfänger verschieben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void SendToRecipientMultipleInquiryTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere Inquiry-Tasks zur Bearbeitung an Sender verschieben
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void SendToSenderMultipleInquiryTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere Inquiry-Tasks stornieren (unguelutg machen)
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		[OperationContract]
		void CancelMultipleInquiryTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos );

		/// <summary>
		/// Mehrere Inquiry-Tasks um Empfänger erweitern
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		/// <param name="recipientIds"></param>
		[OperationContract]
		void AddRecipientsMultipleInquiryTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos, System.Collections.Generic.List<int> recipientIds );

		/// <summary>
		/// Mehrere Inquiry-Tasks um Empfänger entfernen
		/// </summary>
		/// <param name="updateTaskRequestDtos"></param>
		/// <param name="recipientIds"></param>
		[OperationContract]
		void RemoveRecipientsMultipleInquiryTasks( IList<UpdateTaskRequestDto> updateTaskRequestDtos, List<int> recipientIds );
		#endregion

		#endregion
	}
}
