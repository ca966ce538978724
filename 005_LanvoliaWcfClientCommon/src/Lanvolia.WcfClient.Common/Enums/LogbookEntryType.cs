namespace Lanvolia.WcfClient.Common.Enums
{
    public enum LogbookEntryType
    {
        Device = 0, // soll einem LANVOLIA-Teilegeräteknoten zugeordnet werden
        Node // soll einem LANVOLIA-Knoten zugeordnet werden
    }
}
