using System;

namespace Lanvolia.WcfClient.Common.Enums
{
    /// <summary>
    /// Successful is 0, the default of any unset field, so an item whose import status was never
    /// assigned looks successful. Failure codes are 1 and 5 to 9. Success codes by matching kind
    /// are 20 to 23.
    /// </summary>
    [Flags]
    public enum PartsListItemImportStatus
    {
        /// <summary>Mapping zu einem Gerät wurde gefunden.</summary>
        Successful = 0,

        WrongManufacturer = 1,

        /// <summary>
        /// Es ließ sich keine eindetige LanvoliaId finden.
        /// Entweder es fande sich keine Gerät, was auf den Artiklenummer matcht
        /// oder es fand sich mehr wie ein Gerät was auf die Artikelnummer matche und daher
        /// keines ermittelt werden kann.
        /// Zusätzlich kann es sein, dass versucht wurde eine Universalfreigabe ohne vorhandenes Gerät
        /// zu verknüpfen. In diesem Falle fände sich kein Gerät was zur Artikelnummer will.
        /// </summary>
        NoUniqueLanvoliaIdForManufacturerAndArticleNumberOrArticleType = 5,

        IsNeutralItem = 6,

        /// <summary>
        /// Es fand zum Hersteller sich kein Gerät.
        /// </summary>
        NoLanvoliaIdFoundForManufacturer = 7,

        /// <summary>Der Artikel mit der LanvoliaId wurde nicht gefunden.</summary>
        InvalidLanvoliaId =8,

        /// <summary>Die Artikelnummer ist leer.</summary>
        EmptyArticleNumber = 9,

        /// <summary>
        /// Diese Art befüllt der Server. Alle verknüpfungen in Importprozessen,
        /// welche eindeutig nur auf die LanvoliaId eines Gerätes getroffen sind,
        /// erhalten daher diesen Richtung.
        /// </summary>
        SuccessfulByLanvoliaIdMatching = 20,

        /// <summary>
        /// Eine Verbindung konnte anhand der Artiklenummer der Stückliste hergestellt werden.
        /// </summary>
        SuccessfulByArticleNumberImportToArticleNumberMatching = 21,

        /// <summary>
        /// Eine Verbindung konnte anhand des Artikeltyps der Stückliste hergestellt werden.
        /// </summary>
        SuccessfulByArticleNumberImportToArticleTypeMatching = 22,

        /// <summary>
        /// Eine Verbindung konnte anhand des Artikeltyps der Stückliste hergestellt werden.
        /// </summary>
        SuccessfulByArticleTypeImportToArticleNumberMatching = 23,
        /// <summary>
        /// 999 keeps this apart from both ranges. PartsListItemCheckStatus uses 9 for its member of
        /// the same name.
        /// </summary>
        Equivocal = 999,
    }
}
