/*
 * Tests the ProfileStopwatch and its named segments. A segment is created the first time its name
 * is used as an index. It records time spent running and time spent stopped. Assigning null to a
 * name removes that segment.
 */
using System;
using System.Linq;
using System.Threading;
using Lantedex.Utils;
using Xunit;

namespace Lantedex.Utils.Tests
{
    public class ProfileStopwatchTests
    {
        [Fact]
        public void Segment_CountsTimeOnAndOff()
        {
            var sw = new ProfileStopwatch();
            // Collecting another instance leaves the shared clock running.
            var other = new Thread(() => new ProfileStopwatch());
            other.Start();
            other.Join();
            // Forcing a collection and waiting for finalizers makes sure the other instance is
            // finalized before timing starts.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            sw["a"].Start();
            Thread.Sleep(100);
            sw["a"].Stop();
            // Time between Stop and the next Start should be counted as off time.
            Thread.Sleep(50);
            sw["a"].Start();

            Assert.True(sw["a"].TimeSpanOn >= TimeSpan.FromMilliseconds(100));
            Assert.True(sw["a"].TimeSpanOff >= TimeSpan.FromMilliseconds(50));
            // A start, a stop and a second start count as a single iteration.
            Assert.Equal(1, sw["a"].Iterations);
            sw["a"] = null;
        }

        [Fact]
        public void Segments_AreListedAndOnlyRemovable()
        {
            var sw = new ProfileStopwatch();
            var a = sw["a"];
            sw["b"].Start();
            // Enumerating the stopwatch gives its segments in the order they were first used.
            Assert.Equal(new object[] { "a", "b" }, sw.Cast<ProfileStopwatch.ProfileSegment>().Select(s => s.Name));

            // Assigning a segment, even an existing one, throws, so the indexer setter can only
            // remove.
            Assert.Throws<ArgumentException>(() => sw["a"] = a);
            sw["a"] = null;
            sw["b"] = null;
            Assert.Empty(sw.Cast<object>());
        }
    }
}
