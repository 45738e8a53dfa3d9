/*
 * Converts values to and from text through the TypeConverter that TypeDescriptor finds for a type
 * or an instance. The invariant pair round-trips regardless of culture, for example 1.5 to "1.5".
 */
using System;
using System.ComponentModel;

namespace Lantedex.Utils
{
    public static class TypeConverterExtensions
    {
        public static TypeConverter Converter(this Type type)
        {
            return TypeDescriptor.GetConverter(type);
        }
        public static TypeConverter Converter<TItem>(this TItem item)
        {
            // Passing the instance uses its runtime type, not TItem.
            return TypeDescriptor.GetConverter(item);
        }

        public static string ConvertToInvariantString<TItem>(this TItem item)
        {
            return TypeDescriptor.GetConverter(item).ConvertToInvariantString(item);
        }
        public static TItem ConvertFromInvariantString<TItem>(this string text)
        {
            // The converter's result is cast to TItem, which throws if the converter produced
            // another type.
            return (TItem)
                TypeDescriptor.GetConverter(typeof(TItem))
                .ConvertFromInvariantString(text);
        }
        /// <summary>
        /// Gives the item's text from its converter, in the current culture, as the overload below
        /// reads it back.
        /// </summary>
        public static string ConvertFrom<TItem>(this TItem item)
        {
            return TypeDescriptor.GetConverter(item).ConvertToString(item);
        }
        public static TItem ConvertFrom<TItem>(this string text)
        {
            return (TItem)TypeDescriptor.GetConverter(typeof(TItem)).ConvertFrom(text);
        }
    }
}
