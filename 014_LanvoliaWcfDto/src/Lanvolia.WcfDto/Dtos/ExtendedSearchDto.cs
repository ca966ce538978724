/*
 * A search built from a list of search terms; the constructor starts the list empty so terms can
 * be added straight away.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
	public class ExtendedSearchDto : SearchDto
	{
		public ExtendedSearchDto()
		{
			this.SearchTerms = new List<SearchTermDto>();
		}

		[DataMember(Order = 1)]
		public IList<Dtos.SearchTermDto> SearchTerms { get; set; }
	}
}
