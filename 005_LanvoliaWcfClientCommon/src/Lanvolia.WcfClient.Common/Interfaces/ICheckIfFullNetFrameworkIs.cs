namespace Lanvolia.WcfClient.Common.Interfaces
{
    /// <summary>
    /// Prüft, ob eine bestimmte version des .net Frameworks isntalliert ist.
    /// </summary>
    public interface ICheckIfFullNetFrameworkIs
    {
        /// <summary>
        /// Takes no version argument; the version checked is fixed by the implementation.
        /// </summary>
        bool Installed();
    }
}
