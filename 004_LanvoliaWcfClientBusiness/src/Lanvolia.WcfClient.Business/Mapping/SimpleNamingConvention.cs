/*
 * AutoMapper naming convention that splits member names at spaces, leaves each part unchanged and
 * joins the parts with no separator.
 */
using System.Text.RegularExpressions;
using AutoMapper;

namespace Lanvolia.WcfClient.Business.Mapping
{
    public class SimpleNamingConvention : INamingConvention
    {
        /// <summary>
        /// A single space is the only split point, so names without spaces stay one part.
        /// </summary>
        private static readonly Regex Regex = new Regex(" ");

        public Regex SplittingExpression
        {
            get { return Regex; }
        }

        public string SeparatorCharacter
        {
            get { return string.Empty; }
        }

        public string ReplaceValue(Match match)
        {
            return match.Value;
        }
    }
}
