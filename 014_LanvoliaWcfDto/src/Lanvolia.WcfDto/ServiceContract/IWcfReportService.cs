using System;
using System.Collections.Generic;
using System.ServiceModel;
using Lanvolia.WcfDto.Attributes;

namespace Lanvolia.WcfDto.ServiceContract
{
    /// <summary>
    /// Every operation here only creates a report job and returns that job's id; the report content
    /// is not part of the reply. For manufacturerIds, the existing docs state that an empty list
    /// means all permitted manufacturers, so sending an empty list widens the report rather than
    /// emptying it. Where from and to are DateTime?, a client can send null to mean "not set".
    /// Where they are plain DateTime, a value is always on the wire; an unset value arrives as
    /// DateTime.MinValue. onlyBeneathNodeId is a non-nullable int, so a value is always sent, and 0
    /// is the documented root of the whole hierarchy. oemId is int? and may be sent as null.
    /// IList&lt;int&gt; and List&lt;int&gt; parameters serialize identically, so mixing them does
    /// not change the wire format. Parameter names are part of the message, so renaming from, to or
    /// onlyBeneathNodeId breaks existing clients. Adding a parameter changes the message shape that
    /// clients generated from the old contract send.
    /// </summary>
    [StandardFaults]
    [ServiceContract]
    public interface IWcfReportService : IContract
    {
        /// <summary>
        ///     Löst einen Report-Job aus, der Bauteile aufzeigt, die in der Vergangenheit Stücklisten zugewiesen wurden, aktuell die Stücklisten jedoch auf andere Bauteile umgelinkt worden sind
        /// </summary>
        /// <param name="manufacturerIds">List of Ids of the manufacturers the user wants to include in the report. If only an empty list is passed it is equal to all permitted manufacturers.</param>
        /// <param name="from">From when the First Approval (FA) was done. If from is not set, it will be min</param>
        /// <param name="to">Until when the First Approval (FA) was done. If to is not set, it will go until the first approval (FA) according to the cutoff time</param>
        /// <param name="onlyBeneathNodeId">Node that serves as the root node of the data to be used in the report (usually a manufacturer node). 0 equals root node of the entire hierarchy, NULL equals leaf nodes only.</param>
        /// <returns>The Id of the newly created job</returns>
        [OperationContract]
        int CreatePartsListAreaUsedDevicesReportJob(IList<int> manufacturerIds, DateTime? from, DateTime? to, int onlyBeneathNodeId);

        /// <summary>
        ///     Low Level Job Creation method that creates a DevicesDuplicateDevicesReport job
        ///     <param name="manufacturerIds">List of Ids of the manufacturers the user wants to include in the report. If only an empty list is passed it is equal to all permitted manufacturers.</param>
        ///     <param name="oemId">OemId of a manufacturer that serves as the root manufacturer  for the data queried. Say Oem selected Manufacturer A, all of A's topnodes are taken into account as well as A's products and A's products linked higher up in the hierarchy   </param>
        ///     <param name="ignoreEmptyArticleNumbers">Flag indicating if empty article number bare to be ingored in query</param>
        ///     <returns>
        ///     The Id of the newly created job
        ///     </returns>
        /// </summary>
        [OperationContract]
        int CreateDevicesDuplicateDevicesReportJob(List<int> manufacturerIds, int? oemId, bool ignoreEmptyArticleNumbers);


        /// <summary>
        ///     Löst einen Report-Job aus, in welchem alle gesperrten (Status "Freigabe versagt" und/oder "Gesperrte Freigabe" und/oder "Interne MFL Antwort (deprecated 16.12.2020)" und/oder "Vorab gesperrt für XY" und/oder irgendein Fehler mit einem "x" Bit gebit) Bauelemente innerhalb eines gewählten Zeitraums aufgezeigt werden.
        ///     Zusätzliche werden benutzerdefinierbare Filter (Chapter, Project, etc.) verarbeitet und mit dem Report ausgegeben
        /// </summary>
        /// <param name="manufacturerIds">List of Ids of the manufacturers the user wants to include in the report. If only an empty list is passed it is equal to all permitted manufacturers.</param>
        /// <param name="from">When the freeze started. If from is not set, it will be min</param>
        /// <param name="to">When the freeze ended. If to is not set, it will go until the first approval (FA) according to the cutoff time</param>
        /// <param name="onlyBeneathNodeId">Node that serves as the root node of the data to be used in the report (usually a manufacturer node). 0 equals root node of the entire hierarchy, NULL equals leaf nodes only.</param>
        /// <returns>The Id of the newly created job</returns>
        [OperationContract]
        int CreateMflAreaLockedDevicesReportJob(List<int> manufacturerIds, DateTime from, DateTime to, int onlyBeneathNodeId);

        /// <summary>
        ///     Löst einen Report-Job aus, in welchem alle MFL- und Project-Tasks ausgegeben werden außer Draft version und Remote Lab (= MFL), deren Davaidentifikation (FA) innerhalb des Zeitraums liegen.
        ///     Zusätzlich schränken benutzerdefinierbare Filter (Chapter, Project, etc.) die Anzahl der abzufragenden und auszugebenden Datensätze weiters ein.
        /// </summary>
        /// <param name="manufacturerIds">List of Ids of the manufacturers the user wants to include in the report. If only an empty list is passed it is equal to all permitted manufacturers.</param>
        /// <param name="from">From when the First Approval (FA) was done. If from is not set, it will be min</param>
        /// <param name="to">Until when the First Approval (FA) was done. If to is not set, it will go until the first approval (FA) according to the cutoff time</param>
        /// <param name="onlyBeneathNodeId">Node that serves as the root node of the data to be used in the report (usually a manufacturer node). 0 equals root node of the entire hierarchy, NULL equals leaf nodes only.</param>
        /// <returns>The Id of the newly created job</returns>
        [OperationContract]
        int CreateDevicesMflAndSpecialApprovalsReportJob(List<int> manufacturerIds, DateTime from, DateTime to, int onlyBeneathNodeId);

        /// <summary>
        ///     Löst einen Report-Job aus, in welchem ausgegeben wird, welche und wie viele Stücklisten ein Bauelement zugewiesen bekommen hat.
        ///     Zusätzlich schränkt die obligatorische Filter-Spalte ONODE (oder: only beneath node id) die Anzahl der abzufragenden und auszugebenden Datensätze ein.
        /// </summary>
        /// <param name="manufacturerIds">List of Ids of the manufacturers the user wants to include in the report. If only an empty list is passed it is equal to all permitted manufacturers.</param>
        /// <param name="onlyBeneathNodeId">Mandatory filter where only this Manufactuers data is selected. Also the integrity of manufacturerIds depends on this param being correct for the passed manufacturerIds</param>
        /// <returns>The Id of the newly created job</returns>
        [OperationContract]
        int CreateDevicesNumberOfApprovalsReportJob(List<int> manufacturerIds, int onlyBeneathNodeId);

        /// <summary>
        /// Löst einen Report-Job aus, in welchem alle Bauelemente innerhalb eines gewählten Manufacturers innerhalb des gewählten Zeitraum ausgegeben werden, bei welchen es die Status "Gesperrte Approval" hat bzw ein Eintrag in der MflApproval-Tabelle gelesen werden kann
        /// </summary>
        /// <param name="manufacturerIds">List of Ids of the manufacturers the user wants to include in the report. If only an empty list is passed it is equal to all permitted manufacturers.</param>
        /// <param name="from">From when the Freeze (gelber Zettel) was done. If from is not set, it will be min</param>
        /// <param name="to">Until when the Freeze (gelber Zettel) was done. If to is not set, it will go until the first approval (FA) according to the cutoff time</param>
        /// <param name="onlyBeneathNodeId">Node that serves as the root node of the data to be used in the report (usually a manufacturer node). 0 equals root node of the entire hierarchy, NULL equals leaf nodes only.</param>
        /// <returns>The Id of the newly created job</returns>
        [OperationContract]
        int CreateMflAreaMflApprovalHistoryReportJob(IList<int> manufacturerIds, DateTime? from, DateTime? to, int onlyBeneathNodeId);

        /// <summary>
        ///     Löst einen Report-Job aus, in welchem Bauelemente aufgezeigt werden, die einerseits sowohl zwar einen Projekt- |
        ///     MFL- |
        ///     Sonderfreigabe aufweisen, sie andererseits jedoch keine Verlinkung dazu in LANVOLIA gepflegt sind (PROJECT.NODE_ID bzw
        ///     MFLAPPROVAL.NODE_ID ist NULL trotz vergebenem PROJECTNUMBER | MFLID | CUSTOMSPECIAL)
        /// </summary>
        /// <param name="manufacturerIds">List of Ids of the manufacturers the user wants to include in the report. If only an empty list is passed it is equal to all permitted manufacturers.</param>
        /// <param name="onlyBeneathNodeId">Node that serves as the root node of the data to be used in the report (usually a manufacturer node). 0 equals root node of the entire hierarchy, NULL equals leaf nodes only.</param>
        /// <returns>The Id of the newly created job</returns>
        [OperationContract]
        int CreateMissingLinksOrApprovalsNoChapterLinkReportJob(List<int> manufacturerIds, int onlyBeneathNodeId);

        /// <summary>
        ///     Löst einen Report-Job aus, in welchem Bauelemente aufgezeigt werden, die einerseits eine Verlinkung zum übergeordneten Chapter aufweisen, jedoch andererseits selbst keinen Projekt- | MFL- | Sonderfreigabe haben (PROJECT.NODE_ID = NULL bzw MFLAPPROVAL.NODE_ID = NULL.
        ///     Sie daher also vor der Herstellung sowieso abgewiesen werden).
        /// </summary>
        /// <param name="manufacturerIds">List of Ids of the manufacturers the user wants to include in the report. If only an empty list is passed it is equal to all permitted manufacturers.</param>
        /// <param name="onlyBeneathNodeId">Node that serves as the root node of the data to be used in the report (usually a manufacturer node). 0 equals root node of the entire hierarchy, NULL equals leaf nodes only.</param>
        /// <returns>The Id of the newly created job</returns>
        [OperationContract]
        int CreateMissingLinksOrApprovalsNoProjectOrMflApprovalReportJob(List<int> manufacturerIds, int onlyBeneathNodeId);

        /// <summary>
        ///     Löst einen Report-Job aus, in welchem alle TO-Anfragen (TASK) innerhalb des gewählten Zeitraums aufgezeigt werden,
        ///     bei welchen einerseits der Anfragetyp "Produktverzeichnis (Device)" und andererseits die Taskkategorie
        ///     "Neuanlage Manufacturer" oder "Produktanlage" oder "Produktanlage + Verlinkung" oder "Neues Produkt in bestehende
        ///     Verlinkung" ODER "Foundry"  ausgewählt wurde.
        ///     Zusätzlich schränken benutzerdefinierbare Filter (Chapter, Project, etc.) die Anzahl der abzufragenden und
        ///     auszugebenden Datensätze weiters ein.
        /// </summary>
        /// <param name="manufacturerIds">List of Ids of the manufacturers the user wants to include in the report. If only an empty list is passed it is equal to all permitted manufacturers.</param>
        /// <param name="from">From when the Task was actually completed a.k.a Task Status was set to "Completed". If from is not set, it will be min</param>
        /// <param name="to">Until when the Task was actually completed a.k.a Task Status was set to "Completed". If to is not set, it will go until the first approval (FA) according to the cutoff time</param>
        /// <param name="onlyBeneathNodeId">Node that serves as the root node of the data to be used in the report (usually a manufacturer node). 0 equals root node of the entire hierarchy, NULL equals leaf nodes only.</param>
        /// <returns>The Id of the newly created job</returns>
        [OperationContract]
        int CreateTaskStatisticsRequestForNewDeviceReportJob(List<int> manufacturerIds, DateTime? from, DateTime? to, int onlyBeneathNodeId);

        /// <summary>
        /// Löst einen Report-Job aus, in welchem alle Bauelemente (ohne Gesperrte Freigabe - State 4 und ohne Freigabe versagt - State 5 und ohne Fehlerhafter interner MFL Vorgang - State 11) eines gewählten Zeitraums aufgelistet werden und 
        /// zusätzlich eine Voraussage getroffen wird wo Dokumente nach der Durchführung der Erstbewertung (=Freigabe) noch fehlen bzw fehlen könnten:
        /// 1. MFL-Unterlagen, falls NODE.MFLID bei irgendeiner Verlinkung / Freigabe gefüllt ist und es keinen Eintrag in NODEDOCUMENT gibt wo der Dokumenttyp sowohl "Mfl (_mfl)" oder sonst "Mfl Sonderantwort (_mflsa)" enthält
        ///    ODER ein Dokument, das eine Bezeichnung wie das Bauelement hat + 'MFL' oder 'MFL_T' oder 'MFL_PROD' oder 'MFL_SA' oder 'MFL_PROD_SA' im gesamten Dateinamen enthält 
        ///    UND parallel auch mit der ersten Freigabe-Durchführungs-Datetime ("x"_APPROVALDONEDATE.dt ist eingetragen) der dazugehörigen Verlinkung / Freigabe aus den Tabellen (TASKAPPROVALITEMPROJECT (Task-Freigaben), FTAPPROVAL (FA-Freigaben), MFLAPPROVAL (MFL-Freigaben), SPECIALAPPROVAL (Sonderfreigaben), ...), die Mfl-Verlinkungs-Verwendungs-Freigabe-Historie-Dokumentation OEMMFLAPPROVEDDOCUMENT fehlt 
        /// 2. Projektunterlagen, falls NODE.PROJECTNUMBER bei irgendeiner Verlinkung / Freigabe gefüllt ist und es keinen Eintrag in NODEDOCUMENT gibt wo der Dokumenttyp sowohl "Project (_project)" enthält
        ///    ODER ein Dokument, das eine Bezeichnung wie das Bauelement + 'PROJECT' im Dateinamen enthält 
        ///    UND parallel auch mit der ersten Freigabe-Durchführungs-Datetime ("x"_APPROVALDONEDATE.dt ist eingetragen) der dazugehörigen Verlinkung / Freigabe aus den Tabellen (TASKAPPROVALITEMPROJECT (Task-Freigaben), FTAPPROVAL (FA-Freigaben), MFLAPPROVAL (MFL-Freigaben), SPECIALAPPROVAL (Sonderfreigaben), ...), die Projekt-Verlinkungs-Verwendungs-Freigabe-Historie-Dokumentation OEMNODEPROJECTAPPROVALDOCUMENT fehlt 
        /// </summary>
        /// <param name="manufacturerIds">List of Ids of the manufacturers the user wants to include in the report. If only an empty list is passed it is equal to all permitted manufacturers.</param>
        /// <param name="oemId">OemId of a manufacturer that serves as the root manufacturer  for the data queried. Say Oem selected Manufacturer A, all of A's topnodes are taken into account as well as A's products and A's products linked higher up in the hierarchy   </param>
        /// <param name="ignoreLockedOrErroneousDevices">Flag indicating if Devices that have a locked approval or that are error state 5 (Freigabe versagt) and state 4 but not state 11 are to be ignored in the query</param>
        /// <returns>The Id of the newly created job</returns>
        [OperationContract]
        int CreateDevicesMissingDocumentsReportJob(IList<int> manufacturerIds, int? oemId, bool ignoreLockedOrErroneousDevices);

        /// <summary>
        ///     Löst einen Report-Job aus, in welchem ausgegeben wird, welche und wie viele Stücklisten ein bestimmtes Gebiet (PLM-Bereich, Chapter oder Geometry) bzw. ein Knoten(xtes Chapter oder Collection (Sammlung oder Geo)) zugewiesen bekommen hat.
        ///     Zusätzlich schränken die untereinander austauschbaren und auch optionalen Filter-Spalten ONODE (oder: only beneath node id) und die Datumsangaben FROM + TO die Anzahl der abzufragenden und auszugebenden Datensätze ein.
        /// </summary>
        /// <param name="onlyBeneathNodeId">Node that serves as the root node of the data to be used in the report (usually a manufacturer node). 0 equals root node of the entire hierarchy, NULL equals leaf nodes only.</param>
        /// <param name="from">Date from which to consider the parts list as eligible for inclusion in the report. If null it will be minimum date possible.</param>
        /// <param name="to">Date till which to consider the parts list as eligible for inclusion in the report. If null it will be maximum date possible.</param>
        /// <returns>The id of the newly created job</returns>
        [OperationContract]
        int CreatePartsListAreaNumberOfPartsListsReportJob(int onlyBeneathNodeId, DateTime? from, DateTime? to);

        /// <summary>
        /// Löst einen Report-Job aus, in welchem ausgegeben wird, welche und wie viele Stücklisten ein bestimmtes Gebiet (PLM-Bereich, Chapter oder Geometry) bzw. ein Knoten(xtes Chapter oder Collection (Sammlung oder Geo)) zugewiesen bekommen hat.
        /// Zusätzlich schränken die untereinander austauschbaren und auch optionalen Filter-Spalten ONODE (oder: only beneath node id) und die Datumsangaben FROM + TO die Anzahl der abzufragenden und auszugebenden Datensätze ein.
        /// Ausserdem werden die Bauelement-Stücklisten-Zuweisungen herausgeschrieben im Format CSV-Datei mit TAB als Trennzeichen (.csv (ANSI) oder .xlsx (Excel-Workbook)) und CL_PART bzw. ORDER_NUM als erste jeweilige Überschrift.
        /// </summary>
        /// <param name="exportAsOrderListItems">If true, will export the Parts List Items as per the ORDER_NUMBERS technical specifications</param>
        /// <param name="onlyBeneathNodeId">Node that serves as the root node of the data to be used in the report (usually a manufacturer node). 0 equals root node of the entire hierarchy, NULL equals leaf nodes only.</param>
        /// <param name="from">Date from which to consider the parts list as eligible for inclusion in the report. If null it will be minimum date possible.</param>
        /// <param name="to">Date till which to consider the parts list as eligible for inclusion in the report. If null it will be maximum date possible.</param>
        /// <param name="expandDeviceGroups">If set to true, all device group items in the parts list will be expanded to contain the individual devices the device group contains</param>
        /// <param name="guiLanguage">The languagecode like de-DE that is to be used as default for saving in the result file</param>
        /// <param name="dataLanguage">The languagecode like de-DE that is to be used when retrieving data from resx files</param>
        /// <param name="forceExport">Ignore query size limits</param>
        /// <returns>The id of the newly created job</returns>
        [OperationContract]
        int CreatePartsListAreaPartsListItemsReportJob(bool exportAsOrderListItems, int onlyBeneathNodeId, DateTime? from, DateTime? to, bool expandDeviceGroups, string guiLanguage, string dataLanguage, bool forceExport);
    }
}
