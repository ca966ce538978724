// Stand-in of the maker's library Evlevel.Common (not to be had): the object extensions the parts call, written from their callers.
namespace Evlevel.Common.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>The object as the given type, or null where it is not one.</summary>
        public static T As<T>(this object value) where T : class
        {
            return value as T;
        }
    }
}
