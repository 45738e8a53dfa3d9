/*
 * Sends log output to whatever handlers are subscribed to OnLog: each Log overload turns its
 * argument into text and calls the shared delegate directly. Subscribing and unsubscribing are
 * thread-safe without locks. A handler must be subscribed before the first Log call, because with
 * none the delegate field is null and calling it throws.
 */
using System;
using System.Collections.Generic;

namespace Lantedex.Utils
{
    public static class LogHelper
    {
        private static Action<string> _Log;
        public static event Action<string> OnLog
        {
            add
            {
                Action<string> original;
                Action<string> combined;
                // Builds the new delegate from a snapshot and swaps it in only if the field still
                // holds that snapshot; if another thread changed it in the meantime, the loop
                // retries with the fresh value, so no concurrent subscription is lost.
                do
                {
                    original = _Log;
                    combined = (Action<string>)Delegate.Combine(original, value);
                } while (
                        System.Threading.Interlocked.CompareExchange<Action<string>>(
                            ref _Log,
                            combined,
                            original
                        ) != original
                    );
            }
            remove
            {
                Action<string> original;
                Action<string> combined;
                do
                {
                    original = _Log;
                    // Same compare-and-swap loop; Delegate.Remove drops the last matching handler,
                    // and removing one that is not present leaves the list unchanged.
                    combined = (Action<string>)Delegate.Remove(original, value);
                } while (
                        System.Threading.Interlocked.CompareExchange<Action<string>>(
                            ref _Log,
                            combined,
                            original
                        ) != original
                    );
            }
        }
        public static void Log(bool value)
        {
            _Log(value.ToString());
        }
        public static void Log(char value)
        {
            _Log(value.ToString());
        }
        public static void Log(char[] buffer)
        {
            _Log(new string(buffer));
        }
        public static void Log(decimal value)
        {
            _Log(value.ToString());
        }
        public static void Log(double value)
        {
            _Log(value.ToString());
        }
        public static void Log(float value)
        {
            _Log(value.ToString());
        }
        public static void Log(int value)
        {
            _Log(value.ToString());
        }
        public static void Log(long value)
        {
            _Log(value.ToString());
        }
        public static void Log(object value)
        {
            _Log(value.ToString());
        }
        public static void Log(string value)
        {
            _Log(value.ToString());
        }
        public static void Log(uint value)
        {
            _Log(value.ToString());
        }
        public static void Log(ulong value)
        {
            _Log(value.ToString());
        }
        public static void Log(string format, params object[] args)
        {
            // string.Format uses the current culture for numbers and dates in args.
            _Log(string.Format(format, args));
        }
        public static void Log<TValue>(TValue value)
        {
            _Log(value.ToString());
        }
    }
}
