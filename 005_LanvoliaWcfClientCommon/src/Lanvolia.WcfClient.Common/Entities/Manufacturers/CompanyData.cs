/*
 * Address and contact data for a company, usable as a list item. Text returns CompanyName and
 * ImageKey is always null. CloneTo copies into an existing object and GetClone creates a new one,
 * both through the static AutoMapper configuration.
 */
using AutoMapper;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Entities.Manufacturers
{
	public class CompanyData : IBaseItem
	{
		public string CompanyName { get; set; }
		public string Country { get; set; }
		public string City { get; set; }
		public string PostalCode { get; set; }
		public string Street { get; set; }
		public string EmailAddress { get; set; }
		public string TelephoneNumber { get; set; }
		public string FaxNumber { get; set; }
		public string WebPage { get; set; }
		public int? Id { get; set; }
		public string ImageKey { get { return null; } }
		public string Text { get { return CompanyName; } }

		public void CloneTo(CompanyData target)
		{
			Mapper.Map(this, target);
		}

		public CompanyData GetClone()
		{
			var clonedData = Mapper.Map<CompanyData>(this);
			return clonedData;
		}
	}
}
