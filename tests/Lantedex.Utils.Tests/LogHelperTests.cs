/*
 * Checks that LogHelper.Log formats its arguments and passes the text to each subscriber still
 * attached to OnLog.
 */
using System;
using System.Collections.Generic;
using Lantedex.Utils;
using Xunit;

namespace Lantedex.Utils.Tests
{
    public class LogHelperTests
    {
        [Fact]
        public void OnLog_ReachesEachSubscriberUntilRemoved()
        {
            var first = new List<string>();
            var second = new List<string>();
            Action<string> one = first.Add, two = second.Add;
            LogHelper.OnLog += one;
            LogHelper.OnLog += two;
            LogHelper.Log("x={0}", 5);
            LogHelper.OnLog -= one;
            // Only the second subscriber is still attached, so only it gets "1.5".
            LogHelper.Log(1.5);
            LogHelper.OnLog -= two;

            Assert.Equal(new[] { "x=5" }, first);
            Assert.Equal(new[] { "x=5", "1.5" }, second);
            // Logging with no subscriber attached is expected to throw NullReferenceException, so
            // a handler must be added before Log is called.
            Assert.Throws<NullReferenceException>(() => LogHelper.Log("none"));
        }
    }
}
