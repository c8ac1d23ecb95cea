/*
 * Extension methods that step an enum value to the next value in Enum.GetValues order, optionally
 * among only the values whose names start with a prefix; the last value maps to itself instead of
 * wrapping.
 */
using System;
using System.Linq;

namespace ZentaRo.Utils
{
    public static class EnumUtil
    {
        public static T GetNextEnum<T>(this T e) where T : struct
        {
            var enumList = Enum.GetValues(e.GetType()).Cast<T>();
            if (enumList.Last().Equals(e)) return e;
            // For values A, B, C: B gives C, C gives C.
            return enumList.SkipWhile(l => !e.Equals(l)).Skip(1).First();
        }

        public static T GetNextEnum<T>(this T e, string startWithStr) where T : struct
        {
            // If no name starts with the prefix, Last throws; if e is not among the filtered
            // values, First throws.
            var enumList = Enum.GetValues(e.GetType()).Cast<T>().Where(l=>l.ToString().StartsWith(startWithStr));
            if (enumList.Last().Equals(e)) return e;
            return enumList.SkipWhile(l => !e.Equals(l)).Skip(1).First();
        }
    }
}
