/*
 * Identifies a language by code and display name with an integer priority; this contract gives no
 * meaning to higher or lower priority values.
 */
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
	public class LanguageDto : BaseItemDto
	{		
		[DataMember(Order = 1)]
		public string LanguageCode { get; set; }  	
				
		[DataMember(Order = 2)]
		public int LanguagePriority { get; set; }  		
		
		[DataMember(Order = 3)]
		public string LanguageName { get; set; }  	
	}
}
