/*
 * Tests the regex string extensions: Match joins the chosen groups, Matches lists the matches, and
 * there are IsMatch and Replace helpers.
 */
using Lantedex.Utils;
using Xunit;

namespace Lantedex.Utils.Tests
{
    public class RegexExtensionsTests
    {
        [Fact]
        public void Match_ConcatenatesGroupsInTheOrderGiven()
        {
            // Group 2 is "b" and group 1 is "a", so asking for 2 then 1 gives "ba".
            Assert.Equal("ba", "ab".Match("(a)(b)", 2, 1));
            Assert.Equal("ab", "xab".Match("ab"));
            // When nothing matches, the result is an empty string and not null.
            Assert.Equal("", "xy".Match("(a)", 1));
            Assert.Equal(new[] { "1", "2" }, "a1b2".Matches(@"\d"));
            Assert.Equal(new[] { "a", "b" }, "a1b2".Matches(@"(\w)\d", 1));
            Assert.True("a1".IsMatch(@"\d"));
            Assert.Equal("ab", RegexExtensions.Replace("a1b2", @"\d", ""));
        }
    }
}
