using System;
using System.Collections.Generic;
using System.Text;

namespace DraveRex
{
    internal static class Extensions
    {
        /// <summary>
        /// Runs mapDelegate on every item before returning. Null items give an empty list, not
        /// null.
        /// </summary>
        public static IEnumerable<U> MapCollection<T, U>(this IEnumerable<T> items, Map<T, U> mapDelegate)
        {
            var newObjects = new List<U>();
            if (items == null)
            {
                return newObjects;
            }

            foreach (T item in items)
            {
                newObjects.Add(mapDelegate(item));
            }

            return newObjects;
        }

        /// <summary>
        /// Null in gives null out. Bytes are decoded as UTF-8.
        /// </summary>
        public static string BytesToString(this byte[] bytes)
        {
            if (bytes == null)
            {
                return null;
            }

            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// The sub-millisecond part is truncated, and dates before 1970 give negative values.
        /// Example: 1970-01-01 00:00:01.5 returns 1500.
        /// </summary>
        public static long ToEpochTimeMilliseconds(this DateTime date)
        {
            DateTime beginningTime = new DateTime(1970, 1, 1); //You don't need to worry about the timezone here because your deltas will be the same
            double timespan = (date - beginningTime).TotalSeconds;
            
            ///Cast up to avoid overflow. A long holds up to about 9 quintillion: http://msdn.microsoft.com/en-us/library/kxszd0kx(v=vs.80).aspx
            return (long)(timespan * 1000); //javascript epoch is in milliseconds
        }
    }
}
