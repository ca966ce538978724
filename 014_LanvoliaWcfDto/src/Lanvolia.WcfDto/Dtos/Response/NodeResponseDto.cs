/*
 * Wraps a list of nodes, marked Serializable as well as DataContract.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Response
{
	[Serializable]
	[DataContract]
	public class NodeResponseDto
	{
		[DataMember(Order = 1)]
		public IList<NodeDto> Nodes { get; set; }
	}
}
