/*
 * Defines seven user attribute keys built with nameof, so each value is exactly its member name.
 * Renaming a member therefore also changes the key string it yields.
 */
namespace Lanvolia.Common.Constants
{
    public static class UserAttributes
    {
        public const string AllowNewsletter = nameof(AllowNewsletter);
        public const string AskedForCompanyAffiliation = nameof(AskedForCompanyAffiliation);
        public const string ContactDataCorrectedAt = nameof(ContactDataCorrectedAt);
        public const string ContactDataNotCorrect = nameof(ContactDataNotCorrect);
        public const string TermsOfUseAccepted = nameof(TermsOfUseAccepted);
        public const string DisplayOfApprovedDatasetsHintRead = nameof(DisplayOfApprovedDatasetsHintRead);
        public const string NewsletterDecisionMade = nameof(NewsletterDecisionMade);
    }
}
