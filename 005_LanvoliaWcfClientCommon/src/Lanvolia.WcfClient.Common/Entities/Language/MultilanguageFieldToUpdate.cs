/*
 * Extends FieldToUpdate with a LanguageCode, tying the update to one language.
 */
namespace Lanvolia.WcfClient.Common.Entities.Language
{
	public class MultilanguageFieldToUpdate : FieldToUpdate
	{
		public string LanguageCode { get; set; }
	}
}
