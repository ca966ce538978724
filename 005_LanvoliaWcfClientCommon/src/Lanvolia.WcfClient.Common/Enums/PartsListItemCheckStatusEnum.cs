using System;

namespace Lanvolia.WcfClient.Common.Enums
{
    [Flags]
    public enum PartsListItemCheckStatus
    {
        /// <summary>Undefined, zum Beispiel nach Hinzufügen eines Partsliteintrags möglich</summary>
        Undefined                    = 0,

        /// <summary>Fehler: Freigabestatus wird nicht angegeben.</summary>
        NotApproved                  = 1,

        /// <summary>
        /// These numbers do not line up with PartsListItemImportStatus. For example,
        /// WrongManufacturer is 1 there but 2 here, so map by name rather than casting.
        /// </summary>
        NotApprovedAndWrongManufacturer                         = 2,

        NotApprovedAndNoUniqueLanvoliaIdForManufacturerAndArticleNumberOrArticleType = 3,

        NotApprovedAndNoLanvoliaIdFoundForManufacturer               = 4,

        NotApprovedAndInvalidLanvoliaId                                 = 5,

        NotApprovedAndEmptyArticleNumber                        = 6,

        /// <summary>Gerätefreigabe</summary>
        ApprovedByDevice             = 7,

        /// <summary>Universalfreigabe</summary>
        ApprovedByUniversal          = 8,

        /// <summary>Freigabe nicht eindeutig. Wird nur im ListModel benutzt wenn es gezeigt werden soll.</summary>
        Equivocal                    = 9,
    }
}
