/*
 * Tests the enum extensions on the Color flags declared in CommonTests. It covers splitting a
 * value into flags, full-name text both ways, a name-to-value map, and the And and Or checks.
 */
using System.Collections.Generic;
using Lantedex.Utils;
using Xunit;

namespace Lantedex.Utils.Tests
{
    public class EnumExtensionsTests
    {
        [Fact]
        public void FlagsAndNotation()
        {
            // None, whose value is zero, is included both when the flags are split and in the
            // dictionary, next to each set bit.
            Assert.Equal(new System.Enum[] { Color.None, Color.Red, Color.Blue }, (Color.Red | Color.Blue).GetFlags());
            Assert.Equal("Lantedex.Utils.Tests.Color.Blue", Color.Blue.EnumToString());
            Assert.Equal(Color.Blue, "Lantedex.Utils.Tests.Color.Blue".StringToEnum());
            Assert.Equal(new Dictionary<string, int> { { "None", 0 }, { "Red", 1 }, { "Blue", 4 } }, (Color.Red | Color.Blue).ToDictionary());
        }

        [Fact]
        public void AndNeedsASharedBit_OrAnySetBit()
        {
            // And needs at least one bit in common. Or is true when either side has a set bit, so
            // None with None is false.
            Assert.True((Color.Red | Color.Blue).And(Color.Blue));
            Assert.False(Color.Red.And(Color.Blue));
            Assert.True(Color.Red.Or(Color.None));
            Assert.False(Color.None.Or(Color.None));
        }
    }
}
