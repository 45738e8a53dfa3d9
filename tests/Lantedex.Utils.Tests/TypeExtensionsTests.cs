/*
 * Tests how types are named and defaulted, and the IsType relation between types.
 */
using System;
using System.Collections.Generic;
using Lantedex.Utils;
using Xunit;

namespace Lantedex.Utils.Tests
{
    public class TypeExtensionsTests
    {
        [Fact]
        public void PrettyAndDefault()
        {
            // Built-in types use their C# keyword, and jagged arrays keep each rank.
            Assert.Equal("int[][]", typeof(int[][]).Pretty());
            // Types without a keyword get their full namespace name.
            Assert.Equal("System.DateTime", typeof(DateTime).Pretty());
            Assert.Equal(0, typeof(int).Default());
            Assert.Null(typeof(string).Default());
        }

        [Fact]
        public void IsType_SameInterfaceOrBaseClassButNotObject()
        {
            Assert.True(typeof(List<int>).IsType(typeof(IEnumerable<int>)));
            Assert.True(typeof(ArgumentNullException).IsType<Exception>());
            Assert.True(typeof(string).IsType("text"));
            // Object does not count as a match, although every type derives from it.
            Assert.False(typeof(string).IsType(typeof(object)));
            // A base type is not treated as matching its derived type.
            Assert.False(typeof(Exception).IsType<ArgumentException>());
        }
    }
}
