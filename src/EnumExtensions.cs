/*
 * Extension helpers that test and list an enum's bits and turn an enum value into a
 * "FullTypeName.MemberName" string and back. The reverse lookup finds the type by that full name
 * in the calling assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Lantedex.Utils
{
	public static class EnumExtensions
	{
		public static bool And( this Enum e1, Enum e2 )
		{
			var i1 = Convert.ToInt32( e1 );
			var i2 = Convert.ToInt32( e2 );
			// True when the two values share any bit; for example 6 & 3 = 2, so the result is
			// true.
			return ( i1 &   i2 ) > 0;
		}
		public static bool Or( this Enum e1, Enum e2 )
		{
			var i1 = Convert.ToInt32( e1 );
			var i2 = Convert.ToInt32( e2 );
			return ( i1 | i2 ) > 0;
		}
		public static IDictionary<string, int> ToDictionary( this Enum enumeration )
		{
			// Unboxing to int needs an int-backed enum. A member equal to 0 is always listed.
			int value = (int)(Object)enumeration;
			// Keeps members whose bits all lie inside the value, keyed by name. For 5 with members
			// 1, 2 and 4, it yields 1 and 4.
			return Enum.GetValues( enumeration.GetType() ).Cast<int>().Where( v => ( v & value ) == v ).ToDictionary( v => Enum.GetName( enumeration.GetType(), v ) );
		}
		public static IEnumerable<Enum> GetFlags( this Enum e )
		{
			return Enum.GetValues( e.GetType() ).Cast<Enum>().Where( flag => e.HasFlag( flag ) );
		}
		public static string EnumToString( this Enum e )
		{
			return e != null ? e.GetType().FullName + "." + Enum.GetName( e.GetType(), e ) : null;
		}
		public static Enum StringToEnum( this string text )
		{
			Enum result = null;
			// The greedy first group runs to the last dot, so "Ns.Color.Red" splits into type
			// "Ns.Color" and member "Red".
			var match = Regex.Match( text, @"(.+)(\.)(.+)" );
			if ( match.Groups.Count == 4 )
			{
				var enumType = match.Groups[1].Value;
				var enumValue = match.Groups[3].Value;
				var type = Assembly.GetCallingAssembly().GetType( enumType );
				if ( type == null ) return null;
 
				foreach ( Enum e in Enum.GetValues( type ) ) 
				{
          // Each member is rebuilt into the same string form and compared, so the result stays
          // null when no member matches.
          if ( e.EnumToString() == enumType + "." + enumValue )
					{
						result = e;
						break;
					}
				}
			}
			return result;
		}
	}
}
