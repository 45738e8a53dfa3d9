/*
 * Unit tests for a group of small extensions: class depth, file-safe date text, wrapping a single
 * value in a sequence, array or list, dictionary inversion, null-tolerant event raising and
 * comparing one value against a set.
 */
using System;
using System.Collections.Generic;
using Lantedex.Utils;
using Xunit;

namespace Lantedex.Utils.Tests
{
    public class MiscExtensionsTests
    {
        [Fact]
        public void MyDepth_CountsBaseClassesOfTheInstance()
        {
            // ArgumentNullException sits under ArgumentException, SystemException, Exception and
            // Object, so four base classes are counted.
            Assert.Equal(4, new ArgumentNullException().MyDepth());
        }

        [Fact]
        public void FileFriendly_UsesTwelveHourClockOrTheGivenPattern()
        {
            var dt = new DateTime(2026, 12, 14, 15, 4, 5);
            // At 15:04:05 the twelve-hour clock gives 03.04.05 with PM, and the date and time
            // parts are joined by a dash.
            Assert.Equal("2026_12_14-03.04.05.PM", dt.FileFriendly());
            Assert.Equal("2026", dt.FileFriendly("{0:yyyy}"));
        }

        [Fact]
        public void SingleItemWrappersAndInvert()
        {
            Assert.Equal(new[] { 1 }, 1.MakeEnumerable());
            Assert.Equal(new[] { 1 }, 1.MakeArray());
            Assert.Equal(new List<int> { 1 }, 1.MakeList());
            Assert.Equal(new Dictionary<int, string> { { 1, "a" }, { 2, "b" } },
                new Dictionary<string, int> { { "a", 1 }, { "b", 2 } }.Invert());
            // A null dictionary gives null back rather than throwing.
            Assert.Null(((Dictionary<string, int>)null).Invert());
        }

        [Fact]
        public void SafeInvoke_CallsOnlyAHandlerThatIsSet()
        {
            object sender = null;
            EventHandler handler = null;
            // Raising an unset handler must do nothing and must not throw.
            handler.SafeInvoke(this);
            handler += (s, e) => sender = s;
            handler.SafeInvoke(this);
            Assert.Same(this, sender);

            EventArgs args = null;
            EventHandler<EventArgs> typed = (s, e) => args = e;
            typed.SafeInvoke(this, EventArgs.Empty);
            Assert.Same(EventArgs.Empty, args);
        }

        [Fact]
        public void AnyEqualsAndAllEquals()
        {
            Assert.True(2.AnyEquals(new[] { 1, 2 }));
            Assert.False(2.AllEquals(new[] { 1, 2 }));
            // With no values to compare against, AllEquals is true.
            Assert.True(2.AllEquals(new int[0]));
        }
    }
}
