/*
 * Tests the string helpers for splitting words, separating text, finding letter case, trimming,
 * reversing, formatting and converting to a SecureString.
 */
using Lantedex.Utils;
using Xunit;

namespace Lantedex.Utils.Tests
{
    public class StringExtensionsTests
    {
        [Fact]
        public void Strings_SplitSeparateAndIndex()
        {
            Assert.Equal(new[] { "get", "Value", "X" }, "getValueX".SplitWords());
            // Separate puts the separator back in front of each piece.
            Assert.Equal(new[] { ",a", ",b", ",c" }, "a,b,c".Separate(","));
            // With false the separator goes after each piece, and the empty piece before the
            // leading comma is dropped.
            Assert.Equal(new[] { "a,", "b," }, ",a,b".Separate(",", false));
            Assert.Equal(new[] { 1, 3 }, "aBcD".UpperIndices());
            Assert.Equal(new[] { 0, 2 }, "aBcD".LowerIndices());
            Assert.Equal("BD", "aBcD".Uppers());
            Assert.Equal("ac", "aBcD".Lowers());
        }

        [Fact]
        public void Strings_TrimReverseAndFormat()
        {
            // This is called as a static method because the instance string.Trim() would be chosen
            // otherwise. Only the trailing spaces are removed.
            Assert.Equal("  ab", StringExtensions.Trim("  ab  "));
            // Trim(2) removes two characters from the end, so "abc" becomes "a".
            Assert.Equal("a", "abc".Trim(2));
            Assert.Equal("cba", StringExtensions.Reverse("abc"));
            Assert.Equal("x=1", "x={0}".Format(1));
            Assert.Equal("x=1", "x={0}".WithArgs(1));
            Assert.Equal(3, "abc".ToSecureString().Length);
        }
    }
}
