/*
 * Times named code sections against one shared stopwatch. Indexing an instance by any object
 * returns that key's ProfileSegment, which is created and stored on first use. Calling the
 * segment's Start and Stop stamps the shared stopwatch's elapsed ticks, and each stamp folds the
 * latest interval into running on and off totals. Because the clock is reset whenever a
 * ProfileStopwatch is constructed, segments should be started only after the instance exists.
 * Enumerating any instance walks the same static dictionary and yields its segments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace Lantedex.Utils
{
    /// <summary>
    /// Segments and the stopwatch are static, so every instance shares them. Creating an instance
    /// resets the shared clock, and collecting the last live one stops it.
    /// </summary>
    public class ProfileStopwatch : IEnumerable
    {
        #region Static_Fields

        internal static Dictionary<Object, ProfileSegment> _Segments = new Dictionary<Object, ProfileSegment>();
        internal static Stopwatch _Stopwatch = new Stopwatch();
        internal static int _Instances = 0;

        #endregion Static_Fields

        #region Constructors

        public ProfileStopwatch()
        {
            // Interlocked is used because the finalizer that decrements this count runs on the
            // finalizer thread.
            Interlocked.Increment(ref _Instances);
            this.Start();
        }

        ~ProfileStopwatch()
        {
            // Only the finalizer that brings the count to zero stops the shared clock. Earlier
            // ones leave it running for the other instances.
            if (Interlocked.Decrement(ref _Instances) == 0) this.Stop();
        }

        #endregion Constructors

        #region Properties

        public ProfileSegment this[Object inKey]
        {
            get
            {
                ProfileSegment segment = null;
                // Getting an unknown key creates and stores a fresh segment, so reading never
                // returns null.
                if (_Segments.ContainsKey(inKey)) segment = _Segments[inKey];
                else _Segments[inKey] = segment = new ProfileSegment(inKey);
                return segment;
            }
            set
            {
                // can set 'null' to remove also
                if (_Segments.ContainsKey(inKey))
                {
                    // Assigning to an absent key does nothing, whatever the value. A non-null
                    // value for an existing key throws.
                    if (value == null) _Segments.Remove(inKey);
                    else throw new ArgumentException("Not allowed to 'set' ProfileSegments. Only deletion is allowed by passing 'null' value.");
                }
            }
        }

        #endregion Properties

        #region Methods

        public void Start()
        {
            // Reset before Start zeroes the elapsed time, so every stamp taken afterwards counts
            // from this call.
            ProfileStopwatch._Stopwatch.Reset();
            ProfileStopwatch._Stopwatch.Start();
        }

        public void Stop()
        {
            ProfileStopwatch._Stopwatch.Stop();
        }

        #endregion Methods

        #region IEnumerable Implementation
        public IEnumerator GetEnumerator()
        {
            return new SegmentEnumerator(this);
        }

        #endregion IEnumerable Implementation

        #region SegmentEnumerator

        private class SegmentEnumerator : IEnumerator
        {
            #region Fields

            private int _Index;
            ProfileStopwatch _ProfileStopwatch;

            #endregion Fields

            #region Constructors

            public SegmentEnumerator(ProfileStopwatch inProfileStopwatch)
            {
                _ProfileStopwatch = inProfileStopwatch;
                Reset();
            }

            #endregion Constructors

            #region Properties

            /// <summary>
            /// The key array is rebuilt from the shared dictionary on each access, so the
            /// enumerator sees segments that are added or removed while it runs.
            /// </summary>
            public object[] Keys { get { return ProfileStopwatch._Segments.Keys.ToArray<object>(); } }
            #endregion Properties

            #region IEnumerator Implementation

            public object Current
            {
                get
                {
                    ProfileSegment segment = null;
                    // Past the last key, for example after segments were removed, Current is null.
                    if (_Index < Keys.Length)
                    {
                        object key = Keys[_Index];
                        segment = ProfileStopwatch._Segments[key];
                    }
                    return segment;
                }
            }

            public bool MoveNext()
            {
                bool canMoveNext = false;
                // The index stops one short of Length so it never leaves the key range. With 3
                // keys it moves from -1 to 0, 1 and 2, then returns false.
                if (_Index < Keys.Length - 1)
                {
                    _Index++;
                    canMoveNext = true;
                }
                return canMoveNext;
            }

            public void Reset()
            {
                _Index = -1;
            }

            #endregion IEnumerator Implementation
        }

        #endregion SegmentEnumerator

        #region ProfileSegment
        public class ProfileSegment
        {
            #region Fields

            private object _Name;
            private long _LastStart;
            private long _LastStop;
            private long _Iterations;
            private long _TicksOn;
            private long _TicksOff;

            #endregion Fields

            #region Constructors

            public ProfileSegment(Object inName)
            {
                Name = inName;
                // A value of -1 marks a stamp as never taken, and IsValidInterval checks for it
                // before anything is counted.
                LastStart = -1;
                LastStop = -1;
                TicksOn = 0;
                TicksOff = 0;
                Iterations = 0;
            }

            #endregion Constructors

            #region Properties

            public Object Name { get { return _Name; } set { _Name = value; } }

            public long LastStart
            {
                get { return _LastStart; }
                set { _LastStart = value; }
            }

            public long LastStop
            {
                get { return _LastStop; }
                set { _LastStop = value; }
            }

            public long Iterations
            {
                get { return _Iterations; }
                set { _Iterations = value; }
            }

            public long TicksOn
            {
                get { return _TicksOn; }
                set { _TicksOn = value; }
            }

            public long TicksOff
            {
                get { return _TicksOff; }
                set { _TicksOff = value; }
            }

            public long TicksTotal
            {
                // why include OFF ticks? ...so as NOT to exclude any chunk of time for testing percentages!
                get { return (TicksOn + TicksOff); }
            }

            public long AvgTicksOn
            {
                get
                {
                    // Integer division truncates, so 200 on-ticks over 3 iterations gives 66.
                    if (Iterations == 0) return 0;
                    else return (TicksOn / Iterations);
                }
            }

            public long AvgTicksOff
            {
                get
                {
                    // Off-time is also averaged over the count of on-intervals, because only those
                    // increment Iterations.
                    if (Iterations == 0) return 0;
                    else return (TicksOff / Iterations);
                }
            }

            public TimeSpan TimeSpanOn
            {
                // Elapsed.Ticks are TimeSpan ticks of 100 ns, so the totals convert to TimeSpan
                // directly.
                get { return new TimeSpan(TicksOn); }
            }

            public TimeSpan TimeSpanOff
            {
                get { return new TimeSpan(TicksOff); }
            }

            public TimeSpan TimeSpanTotal
            {
                get { return new TimeSpan(TicksTotal); }
            }

            public TimeSpan AvgTimeSpanOn
            {
                get { return new TimeSpan(AvgTicksOn); }
            }

            public TimeSpan AvgTimeSpanOff
            {
                get { return new TimeSpan(AvgTicksOff); }
            }

            public double PercentageOn
            {
                get
                {
                    // For example, TicksOn 200 and TicksOff 150 give 100 × 200 / 350, about 57.14.
                    // With no ticks at all, both percentages are 0.
                    if (TicksTotal == 0) return 0.0;
                    else return 100.0f * ((double)TicksOn / (double)TicksTotal);
                }
            }

            public double PercentageOff
            {
                get
                {
                    if (TicksTotal == 0) return 0.0;
                    else return 100.0f * ((double)TicksOff / (double)TicksTotal);
                }
            }

            public Boolean IsValidInterval // 'cause we don't want to start a segment to count, if it hasn't eve nstarted
            {
                get { return (LastStart != -1 && LastStop != -1); }
            }

            public long LastIntervalTicks
            {
                // This is negative when the last Start came after the last Stop, and AddTicks
                // treats that as off-time.
                get { return (LastStop - LastStart); }
            }
            public TimeSpan LastIntervalTimeSpan
            {
                get { return new TimeSpan(LastIntervalTicks); }
            }
            #endregion Properties

            #region Methods

            public void Start()
            {
                LastStart = ProfileStopwatch._Stopwatch.Elapsed.Ticks;
                // After the very first Start, LastStop is still -1, so this call counts nothing.
                this.AddTicks();
            }

            public void Stop()
            {
                LastStop = ProfileStopwatch._Stopwatch.Elapsed.Ticks;
                this.AddTicks();
            }

            private void AddTicks()
            {
                // This runs after both Start and Stop, so each stamp closes one interval. Trace:
                // Start at 100 and Stop at 250 add 150 to TicksOn and make Iterations 1. Start at
                // 400 gives 250 − 400 = −150, which is subtracted, so TicksOff grows by 150. Stop
                // at 450 adds 50, giving TicksOn 200 and Iterations 2.
                if (IsValidInterval == false) return;
                long ticks = LastIntervalTicks;
                // A zero-length interval falls to the else branch and changes nothing, and it is
                // not counted as an iteration.
                if (ticks > 0)
                {
                    TicksOn += ticks;
                    Iterations++;
                }
                else TicksOff -= ticks;
            }

            public override string ToString()
            {
                // This lists the totals, averages and percentages but leaves out LastStart and
                // LastStop.
                return string.Format("Name:{0} Iterations:{1} TicksOn:{2} TicksOff:{3} AvgTicksOn:{4} AvgTicksOff:{5} TimeSpanOn:{6} TimeSpanOff:{7} AvgTimeSpanOn:{8} AvgTimeSpanOff:{9} PercentageOn:{10} PercentageOff:{11}",
                    Name, Iterations, TicksOn, TicksOff, AvgTicksOn, AvgTicksOff, TimeSpanOn, TimeSpanOff, AvgTimeSpanOn, AvgTimeSpanOff, PercentageOn, PercentageOff);
            }

            #endregion Methods
        }

        #endregion ProfileSegment
    }
}
