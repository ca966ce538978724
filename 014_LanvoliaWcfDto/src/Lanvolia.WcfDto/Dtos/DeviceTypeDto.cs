/*
 * Carries a device type's name plus creation and update timestamps and user names, as a data
 * contract also marked Serializable.
 */
using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
	[Serializable]
	public class DeviceTypeDto : BaseItemDto
	{
		[DataMember(Order = 1)]
		public string DeviceTypeName { get; set; }

		/// <summary>
		/// DateTime is a value type, so unset dates serialize as DateTime.MinValue instead of being
		/// left out.
		/// </summary>
		[DataMember(Order = 2)]
		public DateTime DateCreated { get; set; }

		[DataMember(Order = 3)]
		public DateTime DateUpdated { get; set; }

		[DataMember(Order = 4)]
		public string UserNameCreated { get; set; }

		[DataMember(Order = 5)]
		public string UserNameUpdated { get; set; }
	}
}
