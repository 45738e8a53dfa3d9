/*
 * Thin string extensions over the static Regex methods, with optional group selection.
 */
namespace Lantedex.Utils
{
    using System;
    using System.Linq;
    using System.Text.RegularExpressions;

    public static class RegexExtensions
    {
        public static Boolean IsMatch(this string text, string pattern)
        {
            return Regex.IsMatch(text, pattern);
        }
        public static string Match(this string text, string pattern, params int[] groups)
        {
            var match = Regex.Match(text, pattern);

            // When groups are given, their values are joined in the order listed: "a1b2" with
            // (\w)(\d) and groups 2, 1 gives "1a". A failed match or an absent group adds an empty
            // string.
            return (
                groups.IsNullOrEmpty() ? match.Value :
                groups.Fold((acc, group) => acc += match.Groups[group].Value, string.Empty));
        }
        public static string[] Matches(this string text, string pattern, params int[] groups)
        {
            var matches = Regex.Matches(text, pattern).Cast<Match>();

            // The same group joining is applied to every match, and no match gives an empty array.
            return (
                groups.IsNullOrEmpty() ? matches.Select(m => m.Value).ToArray() :
                matches.Select(match => groups.Fold((acc, group) => acc += match.Groups[group].Value, string.Empty)).ToArray());
        }
        public static string Replace(this string text, string pattern, string replacement)
        {
            return Regex.Replace(text, pattern, replacement);
        }
    }
}
