namespace Lanvolia.WcfClient.Common.Enums
{
    public enum NodeDeviceLinkType
    {
        Undefined = 0,
        MflLink = 1, // Mfl
        ChapterLink = 2, // Project

        /// <summary>
        /// NodeDeviceLinkType.ActivelyApproved is slang for NodeDeviceLinkType.SpecialApproved
        /// </summary>
        SpecialApproved = 3, // special approval
    }
}
