/*
 * Sequence and string helpers in a functional style: concatenating, taking the first, last or
 * all-but-first elements, folding, and rendering items as delimited text. The string overloads
 * split the string into characters, reuse the generic versions and rebuild a string. Except for
 * the generic Head without a count, these helpers give null rather than an empty result when
 * IsNullOrEmpty reports the input as null or empty, and Between and Flatten build on that null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lantedex.Utils
{
    public static class EnumerableExtensions
    {
        public static IEnumerable<TItem> Plus<TItem>(this IEnumerable<TItem> lhs, IEnumerable<TItem> rhs)
        {
            // Copies both inputs into a new list, lhs first; the result is an array typed as a
            // sequence.
            List<TItem> merge = new List<TItem>();
            merge.AddRange(lhs);
            merge.AddRange(rhs);
            return merge.ToArray();
        }
        public static TItem[] Plus<TItem>(this TItem[] lhs, params TItem[] rhs)
        {
            List<TItem> merge = new List<TItem>();
            merge.AddRange(lhs);
            merge.AddRange(rhs);
            return merge.ToArray();
        }
        public static List<TItem> Plus<TItem>(this List<TItem> lhs, List<TItem> rhs)
        {
            List<TItem> merge = new List<TItem>(lhs.ToArray());
            merge.AddRange(rhs.ToArray());
            return merge;
        }
        
        public static string Head(this string s)
        {
            return !s.IsNullOrEmpty() ? s.ToCharArray().Head().ToString() : null;
        }
        public static string Head(this string s, int count)
        {
            // A count longer than the string gives the whole string, so "abc".Head(5) is "abc"; a
            // negative count gives an empty string.
            return !s.IsNullOrEmpty() ? new string(s.ToCharArray().Head(count)) : null;
        }
        public static TItem Head<TItem>(this IEnumerable<TItem> items)
        {
            return items.FirstOrDefault();
        }
        public static IEnumerable<TItem> Head<TItem>(this IEnumerable<TItem> items, int count)
        {
            return !items.IsNullOrEmpty() ? items.Take(count) : null;
        }
        public static TItem[] Head<TItem>(this TItem[] items, int count)
        {
            return items.AsEnumerable().Head(count)?.ToArray();
        }
        public static List<TItem> Head<TItem>(this List<TItem> items, int count)
        {
            return items.AsEnumerable().Head(count)?.ToList();
        }
        
        public static string Last(this string s)
        {
            // Uses LINQ's Last on the character array, since the local array overload needs a
            // count.
            return !s.IsNullOrEmpty() ? s.ToCharArray().Last().ToString() : null;
        }
        public static string Last(this string s, int count)
        {
            return !s.IsNullOrEmpty() ? new string(s.ToCharArray().Last(count)) : null;
        }
        public static IEnumerable<TItem> Last<TItem>(this IEnumerable<TItem> items, int count)
        {
            // Skips Count minus count items: 5 items with count 2 skip 3 and keep 2. A count above
            // the length makes the skip negative, which skips nothing, so all items come back. The
            // source is enumerated once to count it and again for the result.
            return !items.IsNullOrEmpty() ? items.Skip(items.Count() - count).Take(count) : null;
        }
        public static TItem[] Last<TItem>(this TItem[] items, int count)
        {
            return items.AsEnumerable().Last(count)?.ToArray();
        }
        public static List<TItem> Last<TItem>(this List<TItem> items, int count)
        {
            return items.AsEnumerable().Last(count)?.ToList();
        }
        
        public static string Tail(this string s)
        {
            return !s.IsNullOrEmpty() ? new string(s.ToCharArray().Tail().ToArray()) : null;
        }
        public static IEnumerable<TItem> Tail<TItem>(this IEnumerable<TItem> items)
        {
            // Drops the first item: [1, 2, 3] gives [2, 3], and a single item gives an empty
            // sequence.
            return !items.IsNullOrEmpty() ? items.Skip(1).Take(items.Count() - 1) : null;
        }
        public static TItem[] Tail<TItem>(this TItem[] items)
        {
            return items.AsEnumerable().Tail()?.ToArray();
        }
        public static List<TItem> Tail<TItem>(this List<TItem> items)
        {
            return items.AsEnumerable().Tail()?.ToList();
        }

        /// <summary>
        /// Left fold in enumeration order; the seed is the last argument and is returned unchanged
        /// for an empty sequence.
        /// </summary>
        public static TAcc Fold<TAcc, TItem>(this IEnumerable<TItem> items, Func<TAcc, TItem, TAcc> func, TAcc acc)
        {
            foreach(TItem item in items)
                acc = func(acc, item);
            return acc;
        }
        public static TAcc FoldLeft<TAcc, TItem>(this IList<TItem> items, Func<TAcc, TItem, TAcc> func, TAcc acc)
        {
            for (int i = 0; i < items.Count; i++)
                acc = func(acc, items[i]);
            return acc;
        }
        public static TAcc FoldRight<TAcc, TItem>(this IList<TItem> items, Func<TAcc, TItem, TAcc> func, TAcc acc)
        {
            // Walks from the last index down but still calls func(acc, item): with items [1, 2,
            // 3], seed "" and (a, x) => a + x, FoldLeft gives "123" and this gives "321".
            for (int i = items.Count - 1; i >= 0; i--)
                acc = func(acc, items[i]);
            return acc;
        }
        
        public static string Surround<TItem>(this TItem item, object before, object after)
        {
            // Null parts become empty text; for example 5.Surround("[", "]") gives "[5]".
            return string.Format("{0}{1}{2}", before != null ? before : "", item != null ? item.ToString() : "", after != null ? after : "");
        }
        public static string Between<TItem>(this IEnumerable<TItem> items)
        {
            return items.Between(" ");
        }
        public static string Between<TItem>(this IEnumerable<TItem> items, object between)
        {
            string betweened = null;
            if (!items.IsNullOrEmpty())
            {
                // The first item is written with no separator, so separators fall only between
                // items: ["a", "b", "c"] with "," gives "a,b,c". A null separator joins the items
                // directly.
                betweened = items.Head().ToString();

                if (between != null)
                    items.Tail().ForEach((item) => betweened += between.ToString() + item.ToString());
                else
                    items.Tail().ForEach((item) => betweened += item.ToString());
            }
            return betweened;
        }
        public static string Flatten<TItem>(this IEnumerable<TItem> items)
        {
            return items.Flatten(" ");
        }
        public static string Flatten<TItem>(this IEnumerable<TItem> items, object between)
        {
            return items.Flatten(null, between, null);
        }
        public static string Flatten<TItem>(this IEnumerable<TItem> items, object before, object between, object after)
        {
            // Between gives null for empty input, and Surround turns a null item into empty text,
            // so an empty list with "(", ",", ")" still gives "()".
            return
                items
                .Between(between)
                .Surround(before, after);
        }
        public static void ForEach<TItem>(this System.Collections.IEnumerable items, Action<TItem> action)
        {
            // The foreach casts each element to TItem, so an element of another type throws
            // InvalidCastException.
            foreach (TItem item in items)
                action(item);
        }
        public static void ForEach<TItem>(this IEnumerable<TItem> items, Action<TItem> action)
        {
            foreach (TItem item in items)
                action(item);
        }
    }
}
