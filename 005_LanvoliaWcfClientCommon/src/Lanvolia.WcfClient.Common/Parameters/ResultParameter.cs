namespace Lanvolia.WcfClient.Common.Parameters
{
    ///<summary>
    ///If you have a detail view with validation, this parameter shows the result outside of the detail view, e.g. it is possible to 
    ///close a detail view without saving first (that would save the detail view before closing). It is also possible to ask before. 
    ///Then, close the view but ask in the root view, whether this change should be dismissed or not.
    ///</summary>
    public class ResultParameter
    {
        #region Properties

        /// <summary>
        /// Values start at 1, so a new ResultParameter has Value 0, which matches no member until
        /// it is set.
        /// </summary>
        public enum ResultEnum
        {
            Ok = 1,

            Cancel = 2,

            Yes = 3,

            No = 4,

            YesToAll = 5,

            ///<summary>
            ///If it is undefined, the detail view was closed by clicking the upper 'x' button
            ///</summary>
            ClosedByUser = 99
        } ;

        public ResultEnum Value { get; set; }
        #endregion

        public ResultParameter()
        {
        }
    }
}
