/*
 * A document attached to a node, with no members beyond the base.
 */
using System;
using System.Runtime.Serialization;

using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	[Serializable]
	[DataContract]
	public class NodeDocumentDto : DocumentDto
	{
	}
}
