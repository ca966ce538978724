/*
 * Mail body formats, plain text zero and HTML one.
 */
namespace Lanvolia.WcfClient.Common.Enums
{
    public enum MailFormat
    {
        Text,
        Html
    }
}
