/*
 * Asks for manufacturers matching a set of manufacturer permission functions.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos.Request
{
	[DataContract]
	public class ManufacturersByManufacturerPermissionFunctionsRequestDto
	{
		#region Constructors and Destructors

		/// <summary>
		/// Starts with an empty list so code that builds the request can add to it at once.
		/// DataContractSerializer does not run constructors when deserializing, so an absent list
		/// can still arrive as null.
		/// </summary>
		public ManufacturersByManufacturerPermissionFunctionsRequestDto()
		{
			ManufacturerPermissionFunctions = new List<ManufacturerPermissionFunctionEnum>();
		}

		#endregion

		#region Public Properties

		[DataMember(Order = 1)]
		public List<ManufacturerPermissionFunctionEnum> ManufacturerPermissionFunctions { get; set; }

		#endregion
	}
}
