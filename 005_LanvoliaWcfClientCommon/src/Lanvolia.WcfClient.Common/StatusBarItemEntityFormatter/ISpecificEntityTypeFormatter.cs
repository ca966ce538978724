using System;

namespace Lanvolia.WcfClient.Common.StatusBarItemEntityFormatter
{
    /// <summary>
    /// Erlaubt Entitäten-spezifische Formatter für die StatusBarItems zu definieren
    /// wie den Titel und die Detailinformationen.
    /// Die Entitätenspezifischen Formatter werden in den GlobalEntityTypeFormatter der
    /// StatusBar eingesteckt.
    /// </summary>
    public interface ISpecificEntityTypeFormatter
    {
        /// <summary>Verweist auf den Datentyp des Formatters.</summary>
        Type ForType { get; }

        /// <summary>
        /// Setzt die Details.
        /// </summary>
        /// <param name="entity">Entität, welche in der StatusBar dargestellt wird. Offenkundig unterliegt das Objekt in den ifs dem Typ gemäß der Objektbeschreibung.</param>
        /// <returns>Detail-Objekt. Bei Wert null überschreibt der GlobalEntityTypeFormatter bzw. die StatusBarSteuerung selbst.</returns>
        FormattedEntityDetails GetDetails(object entity);
    }
}
