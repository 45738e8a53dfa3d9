/*
 * Console-writing extensions that each return their input unchanged, so a call can sit inside a
 * chain. The collection overloads print each element on its own line. The string overloads treat
 * each string as a composite format, filled in from the same args.
 */
using System;
using System.Collections.Generic;


namespace Lantedex.Utils
{
	public static class PrintExtensions
	{
		public static Exception Print( this Exception ex )
		{
			// Only the message is written, not the stack trace or any inner exception.
			Console.WriteLine( ex.Message );
			return ex;
		}

		public static TItem Print<TItem>( this TItem item )
		{
			Console.WriteLine( item );
			return item;
		}

		public static TItem Print<TItem>( this TItem item, params object[] args )
		{
			// The args, joined through Flatten with space separators, are written after the item's
			// own text on the same line.
			Console.WriteLine( item.ToString() + args.Flatten( " ", " ", " " ) );
			return item;
		}

		public static IEnumerable<TItem> Print<TItem>( this IEnumerable<TItem> items )
		{
			items.ForEach( item => item.Print() );
			return items;
		}

		public static TItem[] Print<TItem>( this TItem[] items )
		{
			items.ForEach( item => item.Print() );
			return items;
		}

		public static List<TItem> Print<TItem>( this List<TItem> items )
		{
			items.ForEach( item => item.Print() );
			return items;
		}

		public static string Print( this string format, params object[] args )
		{
			// Braces in the string are read as placeholders, so a literal brace has to be doubled
			// or string.Format throws.
			Console.WriteLine( format, args );
			return format;
		}

		public static IEnumerable<string> Print( this IEnumerable<string> formats, params object[] args )
		{
			formats.ForEach( format => format.Print( args ) );
			return formats;
		}

		public static string[] Print( this string[] formats, params object[] args )
		{
			formats.ForEach( format => format.Print( args ) );
			return formats;
		}

		public static List<string> Print( this List<string> formats, params object[] args )
		{
			formats.ForEach( format => format.Print( args ) );
			return formats;
		}

		public static TItem PrintIf<TItem>( this TItem item, Func<TItem, bool> predicate )
		{
			if ( predicate( item ) )
				Console.WriteLine( item );
			return item;
		}

		public static TItem PrintIfElse<TItem>( this TItem item, Func<TItem, bool> predicate, object oelse )
		{
			if ( predicate( item ) )
				Console.WriteLine( item );
			else
				Console.WriteLine( oelse );
			return item;
		}
	}
}
