/*
 * Carries a language code as its only search parameter.
 */
namespace Lanvolia.WcfClient.Common.Entities
{

    public class Search
    {
        #region Public Properties

        public string LanguageCode { get; set; }

        #endregion
    }
}
