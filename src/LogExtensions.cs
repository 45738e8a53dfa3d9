/*
 * Extension methods that pass a value to LogHelper.Log and then hand the same value back, so a
 * call can be chained inside an expression. Collection overloads log each element and then return
 * the collection itself, unchanged.
 */
namespace Lantedex.Utils
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public static class LogExtensions
    {
        public static Exception Log(this Exception ex)
        {
            // Only the message is logged, and the exception comes back, so it can be thrown in the
            // same statement.
            LogHelper.Log(ex.Message);
            return ex;
        }
        public static TItem Log<TItem>(this TItem item)
        {
            LogHelper.Log(item);
            return item;
        }
        public static TItem Log<TItem>(this TItem item, params object[] args)
        {
            // A null item throws NullReferenceException here from ToString, before anything is
            // logged.
            LogHelper.Log(item.ToString() + args.Flatten(" ", " ", " "));
            return item;
        }
        public static IEnumerable<TItem> Log<TItem>(this IEnumerable<TItem> items)
        {
            // Because TItem is unconstrained, each element binds to the single-item generic
            // overload, not to the Exception or string ones.
            items.ForEach(i => i.Log());
            return items;
        }
        /// <summary>
        /// 'Debug' is a lot less typing and less weirdness than 'Log' (avoiding Log mathemtical funcion uncertainty)
        /// </summary>
        public static TItem[] Debug<TItem>(this TItem[] items)
        {
            items.ForEach(i => i.Log());
            return items;
        }
        /// <summary>
        /// 'Debug' is a lot less typing and less weirdness than 'Log' (avoiding Log mathemtical funcion uncertainty)
        /// </summary>
        public static List<TItem> Debug<TItem>(this List<TItem> items)
        {
            // This is List's own ForEach, which takes precedence over any extension method of that
            // name.
            items.ForEach(i => i.Log());
            return items;
        }
        public static string Log(this string format, params object[] args)
        {
            LogHelper.Log(format, args);
            return format;
        }
        public static IEnumerable<string> Log(this IEnumerable<string> formats, params object[] args)
        {
            // Every string is logged as a format, each with the same args.
            formats.ForEach(f => Log(f, args));
            return formats;
        }
        public static string[] Log(this string[] formats, params object[] args)
        {
            formats.ForEach(f => Log(f, args));
            return formats;
        }
        public static List<string> Log(this List<string> formats, params object[] args)
        {
            formats.ForEach(f => Log(f, args));
            return formats;
        }
    }
}
