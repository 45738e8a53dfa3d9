/*
 * Checks that each Log extension formats its text and passes every line to the LogHelper.OnLog
 * subscriber.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lantedex.Utils;
using Xunit;

namespace Lantedex.Utils.Tests
{
    public class LogExtensionsTests
    {
        [Fact]
        public void Log_HandsTheTextToTheSubscriber()
        {
            var lines = new List<string>();
            Action<string> handler = lines.Add;
            LogHelper.OnLog += handler;
            try
            {
                // The call returns the format string unchanged, not the formatted text.
                Assert.Equal("x={0}", "x={0}".Log(5));
                new Exception("boom").Log();
                // Several values are joined with a space after each one, so the line ends with a
                // space.
                7.Log(8, 9);
                new[] { 1, 2 }.AsEnumerable().Log();
                LogExtensions.Debug(new[] { 3 });
                new[] { "a{0}", "b{0}" }.Log("!");
            }
            finally
            {
                // OnLog is static, so the handler is removed in finally to keep it from collecting
                // other tests' lines.
                LogHelper.OnLog -= handler;
            }
            Assert.Equal(new[] { "x=5", "boom", "7 8 9 ", "1", "2", "3", "a!", "b!" }, lines);
        }
    }
}
