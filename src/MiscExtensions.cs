/*
 * Small extensions that wrap a single value in a collection, format dates for file names, flip
 * dictionaries, raise events only when there are subscribers, and compare one value against a
 * sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Lantedex.Utils
{
    public static class MiscExtensions
    {
        public static IEnumerable<TItem> MakeEnumerable<TItem>(this TItem item)
        {
            return MakeArray<TItem>(item);
        }
        public static TItem[] MakeArray<TItem>(this TItem item)
        {
            return new TItem[] { item };
        }
        public static List<TItem> MakeList<TItem>(this TItem item)
        {
            return new List<TItem>(MakeArray<TItem>(item));
        }
        public static string FileFriendly(this DateTime dt, string pattern = null)
        {
            // A null or empty pattern falls back to a composite format where hh is the 12-hour
            // hour, so tt is needed to tell morning from afternoon.
            if (pattern.IsNullOrEmpty())
                pattern = "{0:yyyy_MM_dd-hh.mm.ss.tt}";
            return string.Format(pattern, dt);
        }
        public static int MyDepth<TClass>(this TClass self)
        {
            // This uses the runtime type, not TClass, so a null self throws.
            return Common.Depth(self.GetType());
        }
        public static Dictionary<TValue, TKey> Invert<TKey, TValue>(this Dictionary<TKey, TValue> dictionary)
        {
            Dictionary<TValue, TKey> dInv = null;
            if (null != dictionary)
            {
                dInv = new Dictionary<TValue, TKey>();

                foreach (KeyValuePair<TKey, TValue> kvp in dictionary)
                    dInv[kvp.Value] = kvp.Key;
            }
            return dInv;
        }
        public static void SafeInvoke(this EventHandler handler, object sender)
        {
            if (handler != null)
                handler(sender, EventArgs.Empty);
        }
        public static void SafeInvoke<TItem>(this EventHandler<TItem> handler, object sender, TItem args) where TItem : EventArgs
        {
            if (handler != null)
                handler(sender, args);
        }
        public static bool AnyEquals<TItem>(this TItem item, IEnumerable<TItem> items)
        {
            // Equals is called on each element, so a null element throws. An empty sequence gives
            // false here and true in AllEquals.
            return items.Any(i => i.Equals(item));
        }
        public static bool AllEquals<TItem>(this TItem item, IEnumerable<TItem> items)
        {
            return items.All(i => i.Equals(item));
        }
    }
}
