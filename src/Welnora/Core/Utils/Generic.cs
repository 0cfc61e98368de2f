/*
 * Extension helpers for loosely typed data. They cast to a string-keyed dictionary, read values by
 * key and parse integers, returning null or a fallback instead of throwing.
 */
using System;
using System.Collections.Generic;

namespace Welnora.Core.Utils
{
    public static class Generic
    {
        public static Dictionary<string, object> ToDictionaryOrNull(this object obj)
        {
            if (obj == null) return null;
            try
            {
                // Any other type fails the cast and is caught, giving null.
                return (Dictionary<string, object>)obj;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static object GetValue(this Dictionary<string, object> dictionary, string key)
        {
            if (dictionary == null) return null;
            if (dictionary.ContainsKey(key)) return dictionary[key];
            return null;
        }

        public static T GetValue<T>(this Dictionary<string, object> dictionary, string key) where T : class
        {
            if (dictionary == null) return null;
            // as T yields null when the stored value has another type, so a missing key and a
            // wrong type look the same.
            if (dictionary.ContainsKey(key)) return dictionary[key] as T;
            return null;
        }

        public static int ToIntegerOr(this object obj, int fallback)
        {
            var result = fallback;
            if (obj == null) return result;
            try
            {
                // Parses the value's text form, so 42, "42" and 42L all give 42, while "4.2" or
                // "abc" throw and return the fallback.
                result = Int32.Parse(obj.ToString());
                return result;
            }
            catch (Exception)
            {
                return result;
            }
        }
    }

}
