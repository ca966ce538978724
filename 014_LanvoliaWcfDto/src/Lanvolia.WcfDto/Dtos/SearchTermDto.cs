/*
 * One search condition pairing a device column with a string value; the value is not typed
 * according to the column.
 */
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
	public class SearchTermDto
	{
		
        [DataMember(Order = 1)]
		public Lanvolia.WcfDto.Enums.DeviceColumnEnum DeviceColumn { get; set; }  
	
		[DataMember(Order = 2)]
		public string Value { get; set; }  	
	}		
}
