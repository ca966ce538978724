namespace Lanvolia.WcfClient.Common.Enums
{
    public enum LangugesForUI // Kodierung dieser Werte ergibt sich aus aladin.tblSprache
    {
        German = 1,
        /// <summary>
        /// Follows German implicitly as 2.
        /// </summary>
        Englisch
    }
}
