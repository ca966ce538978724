namespace Lanvolia.WcfClient.Common.Entities
{
    using Lanvolia.WcfClient.Common.CodeGeneration;

    public class Search
    {
        #region Public Properties

        public string LanguageCode { get; set; }

        #endregion
    }
}
