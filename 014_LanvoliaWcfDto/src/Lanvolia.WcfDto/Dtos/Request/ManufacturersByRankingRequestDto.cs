/*
 * Asks for manufacturers matching a set of ranking values.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos.Request
{
	[DataContract]
	public class ManufacturersByRankingRequestDto
	{
		#region Constructors and Destructors

		/// <summary>
		/// Gives new instances an empty list. A deserialized instance may still hold null, because
		/// DataContractSerializer skips constructors.
		/// </summary>
		public ManufacturersByRankingRequestDto()
		{
			ManufacturerRankings = new List<ManufacturerRankingEnum>();
		}

		#endregion

		#region Public Properties

		[DataMember(Order = 1)]
		public List<ManufacturerRankingEnum> ManufacturerRankings { get; set; }

		#endregion
	}
}
