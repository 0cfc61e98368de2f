using System.Collections.Generic;

namespace Saltr.UnitySdk.Utils
{
    public static class SLTCollectionExtensions
    {
        /// <summary>
        /// True for a null or empty list or dictionary.
        /// </summary>
        public static bool IsNullOrEmpty<T>(this ICollection<T> collection)
        {
            return collection == null || collection.Count == 0;
        }
    }
}
