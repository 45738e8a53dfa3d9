/*
 * String and character helpers for formatting, splitting on an anchor or on capital letters, case
 * filtering with index lists, reversal, SecureString conversion and trimming of trailing
 * whitespace. The trimming is built on this class's reversal helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;

namespace Lantedex.Utils
{
	public static class StringExtensions
	{
		public static string Format( this string format, params object[] args )
		{
			return string.Format( format, args );
		}

		public static string[] Separate( this string text, string anchor, bool before = true )
		{
			// The anchor is put back on each piece, before or after it. For example, "a,b,,c" on
			// "," gives ",a", ",b" and ",c", because empty pieces are dropped.
			Func<string, string> modifier = before ? (Func<string, string>)(s => anchor + s) : (Func<string, string>)(s => s + anchor);

			return text.Split( new string[] { anchor }, StringSplitOptions.RemoveEmptyEntries ).Select( modifier ).ToArray();
		}
		public static string WithArgs( this string text, params object[] args )
		{
			return string.Format( text, args );
		}
		public static SecureString ToSecureString( this string text )
		{
			SecureString secure = new SecureString();
			text.ToCharArray().ForEach( c => secure.AppendChar( c ) );
			return secure;
		}
		public static string Reverse( this string text )
		{
			return Enumerable.Reverse( text ).AsString();
		}
		public static string[] SplitWords( this string text )
		{
			var words = text.ToCharArray()
										.Fold( ( acc, c ) =>
										{
											// Each uppercase character, and the very first one,
											// opens a new word, and other characters join the last
											// word. So "getHTTPCode" gives "get", "H", "T", "T",
											// "P" and "Code".
											if ( char.IsUpper( c ) || acc.Count == 0 )
												acc.Add( new List<char>() { c } );
											else
												acc.Last().Add( c );
											return acc;
										}, new List<List<char>>() );

			return words.Select( w => w.AsString() ).ToArray();
		}
		public static string AsString( this IEnumerable<char> chars )
		{
			return new string( chars.ToArray() );
		}
		public static string Uppers( this string text )
		{
			return text.ToCharArray().Uppers().AsString();
		}
		public static string Lowers( this string text )
		{
			return text.ToCharArray().Lowers().AsString();
		}
		public static char[] Uppers( this char[] chars )
		{
			return chars.Where( c => char.IsUpper( c ) ).ToArray();
		}

		public static char[] Lowers( this char[] chars )
		{
			return chars.Where( c => char.IsLower( c ) ).ToArray();
		}
		public static int[] UpperIndices( this string text )
		{
			int index = -1;
			return text.ToCharArray().Select( c =>
			{
				// The captured counter is bumped once per character, so "aBcD" yields 1 and 3 once
				// the -1 markers are filtered out.
				index++;
				return char.IsUpper( c ) ? index : -1;
			} ).Where( i => i >= 0 ).ToArray();
		}
		public static int[] LowerIndices( this string text )
		{
			int index = -1;
			return text.ToCharArray().Select( c =>
			{
				index++;
				return char.IsLower( c ) ? index : -1;
			} ).Where( i => i >= 0 ).ToArray();
		}
		public static string Trim( this string text )
		{
			// This resolves to the Reverse defined here, so only trailing whitespace is counted.
			// For example, "ab  " gives 2, and Trim(2) leaves "ab"; leading whitespace is kept.
			var count = text.Reverse().TakeWhile( c => char.IsWhiteSpace( c ) ).Count();
			return text.Trim( count );
		}
		public static string Trim( this string text, int num )
		{
			// Drops the last num characters; a num above the length makes Substring throw.
			return text.Substring( 0, text.Length - num );
		}
	}
}
