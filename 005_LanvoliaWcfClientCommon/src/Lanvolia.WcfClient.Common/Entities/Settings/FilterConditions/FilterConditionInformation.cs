/*
 * Describes one node of a filter condition tree: a column key, condition and logical operators, up
 * to two values, a negation flag and child conditions. The whole tree is the same type, so
 * [Serializable] covers it.
 */
namespace Lanvolia.WcfClient.Common.Entities.Settings.FilterConditions
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class FilterConditionInformation
    {
        public string ColumnKey { get; set; }

        public ConditionOperatorInformation ConditionOperator { get; set; }

        public LogicalOperatorInformation LogicalOperator { get; set; }

        public object ConditionValue1 { get; set; }

        public object ConditionValue2 { get; set; }

        /// <summary>
        /// Children make the condition recursive; the list is never created here, so it stays null
        /// unless it is set.
        /// </summary>
        public List<FilterConditionInformation> ChildConditions { get; set; }

        public bool IsNegation { get; set; }
    }
}
