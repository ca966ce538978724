/*
 * Defines an inquiry task that refers to another task by id, and a subclass that adds a flag for
 * querying details; each overrides CloneTo to map onto its own type.
 */
namespace Lanvolia.WcfClient.Common.Entities.Tasks
{
    using AutoMapper;

    public class RelatedInquiryTask : InquiryTask
    {
        public bool IsAllowedToQueryDetails { get; set; }

        /// <summary>
        /// The cast throws InvalidCastException if target is not a RelatedInquiryTask, including a
        /// plain InquiryTask.
        /// </summary>
        public override void CloneTo(Task target)
        {
            Mapper.Map(this, (RelatedInquiryTask)target);
        }
    }

    public class InquiryTask : Task
    {
        /// <summary>
        /// Gets or sets the id of the inquired task.
        /// </summary>
        public int InquiredTaskId { get; set; }

        public override void CloneTo(Task target)
        {
            Mapper.Map(this, (InquiryTask)target);
        }
    }
}
