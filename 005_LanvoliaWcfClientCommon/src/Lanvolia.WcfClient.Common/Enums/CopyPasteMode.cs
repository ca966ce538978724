/*
 * Distinguishes copying an entity from cutting it before pasting.
 */
namespace Lanvolia.WcfClient.Common.Enums
{
    public enum CopyPasteMode
    {
        CopyEntity,
        CutEntity
    }
}
