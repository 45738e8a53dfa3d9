/*
 * Collects general-purpose helpers in one namespace, spread over several blocks. They cover XML
 * serialization of any type to strings, writers and files, and equality checks that handle null.
 * They also cover choosing a TypeConverter, with converters for arrays, lists and dictionaries,
 * plus null and emptiness filters over sequences, debug output that passes values through, and
 * shortcuts for walking a DataSet or DataTable. GenericSerializer's file methods build on its
 * writer and reader methods, and Converters.GetCoverter picks which of the converter classes below
 * handles a given type. None of these helpers keeps state between calls, so they can be called in
 * any order.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

#region Serialization

namespace Lantedex.Utils
{
  /// <summary>
  /// Orders file paths by the creation time the file system reports for each file, earliest first,
  /// for sorting calls that accept an IComparer&lt;string&gt;.
  /// </summary>
  public class FileCreationDateComparer : IComparer<string>
  {
    public FileCreationDateComparer()
    {
    }

    /// <summary>
    /// Reads both files' metadata again on every comparison, so sorting n paths queries the file
    /// system on each compare. A negative result means file1 was created before file2, and zero
    /// means equal times.
    /// </summary>
    public int Compare(string file1, string file2)
    {
      int sortorder = 0;
      try
      {
        FileInfo f1 = new FileInfo(file1);
        FileInfo f2 = new FileInfo(file2);
        DateTime dateTime1 = f1.CreationTime;
        DateTime dateTime2 = f2.CreationTime;
        sortorder = DateTime.Compare(dateTime1, dateTime2);
      }
      catch (Exception ex)
      {
        throw ex;
      }
      return sortorder;
    }
  }

  /// <summary>
  /// Turns objects of any serializable type into XML and back through XmlSerializer. Each method
  /// builds a new serializer for typeof(T), so the serializer is shaped by the static type argument
  /// T, not by the runtime type of obj.
  /// </summary>
  public class GenericSerializer
  {
    #region Utilities

    /// <summary>
    /// The text passes through a StringWriter, whose encoding is UTF-16, so the XML declaration in
    /// the returned string names utf-16 even if the string is later saved in another encoding.
    /// </summary>
    public static string Serialize<T>(T obj)
    {
      XmlSerializer serializer = null;
      StringWriter stringWriter = null;
      try
      {
        serializer = new XmlSerializer(typeof(T));
        stringWriter = new StringWriter();
        serializer.Serialize(stringWriter, obj);
        stringWriter.Flush();
        return stringWriter.ToString();
      }
      catch (Exception ex)
      {
        throw ex;
      }
      finally
      {
        if (null != stringWriter)
        {
          stringWriter.Close();
          stringWriter.Dispose();
        }
      }
    }

    /// <summary>
    /// The types array lists extra types the serializer must know, such as subclasses stored in
    /// fields declared with a base type. Otherwise it behaves like the single-argument overload.
    /// </summary>
    public static string Serialize<T>(T obj, Type[] types)
    {
      XmlSerializer serializer = null;
      StringWriter stringWriter = null;
      try
      {
        serializer = new XmlSerializer(typeof(T), types);
        stringWriter = new StringWriter();
        serializer.Serialize(stringWriter, obj);
        stringWriter.Flush();
        return stringWriter.ToString();
      }
      catch (Exception ex)
      {
        throw ex;
      }
      finally
      {
        if (null != stringWriter)
        {
          stringWriter.Close();
          stringWriter.Dispose();
        }
      }
    }

    /// <summary>
    /// Writes into a writer the caller owns and leaves it open. SaveAs uses this overload so that
    /// the writer's settings decide encoding and indentation.
    /// </summary>
    public static void Serialize<T>(T obj, XmlWriter writer)
    {
      XmlSerializer serializer = new XmlSerializer(typeof(T));
      serializer.Serialize(writer, obj);
    }

    public static void Serialize<T>(T obj, XmlWriter writer, Type[] types)
    {
      XmlSerializer serializer = new XmlSerializer(typeof(T), types);
      serializer.Serialize(writer, obj);
    }

    /// <summary>
    /// Reads from the caller's reader at its current position and casts the result to T. The caller
    /// keeps ownership of the reader.
    /// </summary>
    public static T Deserialize<T>(XmlReader reader)
    {
      XmlSerializer serializer = new XmlSerializer(typeof(T));
      return (T)serializer.Deserialize(reader);
    }

    public static T Deserialize<T>(XmlReader reader, Type[] types)
    {
      XmlSerializer serializer = new XmlSerializer(typeof(T), types);
      return (T)serializer.Deserialize(reader);
    }

    /// <summary>
    /// A null or empty string yields default(T), which is null for reference types, without
    /// building a serializer. Malformed XML surfaces as the serializer's InvalidOperationException.
    /// </summary>
    public static T Deserialize<T>(string xml)
    {
      if (null == xml || xml == string.Empty)
      {
        return default(T);
      }

      XmlSerializer serializer = null;
      StringReader stringReader = null;

      try
      {
        serializer = new XmlSerializer(typeof(T));
        stringReader = new StringReader(xml);
        return (T)serializer.Deserialize(stringReader);
      }
      catch (Exception ex)
      {
        throw ex;
      }
      finally
      {
        if (null != stringReader)
        {
          stringReader.Close();
          stringReader.Dispose();
        }
      }
    }

    /// <summary>
    /// Follows the same empty-input rule as the overload above, with extra known types passed to
    /// the serializer.
    /// </summary>
    public static T Deserialize<T>(string xml, Type[] types)
    {
      if (null == xml || xml == string.Empty)
      {
        return default(T);
      }

      XmlSerializer serializer = null;
      StringReader stringReader = null;

      try
      {
        serializer = new XmlSerializer(typeof(T), types);
        stringReader = new StringReader(xml);
        return (T)serializer.Deserialize(stringReader);
      }
      catch (Exception ex)
      {
        throw ex;
      }
      finally
      {
        if (null != stringReader)
        {
          stringReader.Close();
          stringReader.Dispose();
        }
      }
    }

    #endregion

    #region Helper Functions

    /// <summary>
    /// Writes obj to filename as indented XML in the given encoding, after replacing any existing
    /// file and creating missing parent folders. Every shorter SaveAs overload ends here; for
    /// example, SaveAs(obj, "a.xml") passes UTF-8 and then null types.
    /// </summary>
    public static void SaveAs<T>(T obj, string filename, Encoding encoding, Type[] types)
    {
      //
      // make sure we're not appending to an existing file
      //
      if (File.Exists(filename))
        File.Delete(filename);

      // The full path gives a bare file name the current directory.
      DirectoryInfo dirInfo = new DirectoryInfo(Path.GetDirectoryName(Path.GetFullPath(filename)));
      // The folder must exist before XmlWriter.Create runs, because opening a file in a missing
      // directory throws DirectoryNotFoundException.
      if (!dirInfo.Exists)
        dirInfo.Create();


      XmlDocument doc = new XmlDocument();

      //
      // initialize settings
      //
      XmlWriterSettings settings = new XmlWriterSettings();
      settings.Indent = true;
      settings.Encoding = encoding;
      settings.CloseOutput = true;
      // With CheckCharacters off, the writer does not check text for characters outside the XML
      // character range and writes it as is instead of throwing.
      settings.CheckCharacters = false;

      using (XmlWriter writer = XmlWriter.Create(filename, settings))
      {
        // A null types array selects the overload without extra types.
        if (null != types)
          Serialize<T>(obj, writer, types);
        else
          Serialize<T>(obj, writer);

        writer.Flush();

        doc.Save(writer);
      }
    }

    public static void SaveAs<T>(T obj, string filename, Type[] types)
    {
      SaveAs<T>(obj, filename, Encoding.UTF8, types);
    }

    public static void SaveAs<T>(T obj, string filename, Encoding encoding)
    {
      SaveAs<T>(obj, filename, encoding, null);
    }

    public static void SaveAs<T>(T obj, string filename)
    {
      SaveAs<T>(obj, filename, Encoding.UTF8);
    }

    /// <summary>
    /// A missing file gives default(T) rather than an exception, so callers using reference types
    /// must check the result for null.
    /// </summary>
    public static T Open<T>(string filename, Type[] types)
    {
      T obj = default(T);
      if (File.Exists(filename))
      {
        XmlReaderSettings settings = new XmlReaderSettings();
        // CloseInput releases the file when the using block disposes the reader. CheckCharacters
        // matches the writer setting used in SaveAs.
        settings.CloseInput = true;
        settings.CheckCharacters = false;
        using (XmlReader reader = XmlReader.Create(filename, settings))
        {
          //
          // skip past first processing instruction and initialization string
          // this will advance the reader to the root element
          //
          reader.ReadOuterXml();
          if (null != types)
            obj = Deserialize<T>(reader, types);
          else
            obj = Deserialize<T>(reader);
        }
      }
      return obj;
    }

    /// <summary>
    /// Same as the overload above, with no extra known types.
    /// </summary>
    public static T Open<T>(string filename)
    {
      return Open<T>(filename, null);

    }

    #endregion
  }
}

#endregion

#region Same

namespace Lantedex.Utils
{
  /// <summary>
  /// Equality helpers that count two nulls as equal and a null against a non-null as different, so
  /// callers need no null checks before comparing.
  /// </summary>
  public static class SameExtensions
  {
    /// <summary>
    /// When both values are set, the left value's Equals decides. For example, Same(null, null) is
    /// true, Same("a", null) is false and Same("a", "a") is true.
    /// </summary>
    public static bool Same<TItem>(this TItem lhs, TItem rhs)
    {
      bool same = true;

      if (lhs != null && rhs != null)
        same = lhs.Equals(rhs);
      else if (lhs == null && rhs == null)
        ;
      else
        same = false;

      return same;
    }

    /// <summary>
    /// Two null sequences count as equal and one null does not. Otherwise the counts must match,
    /// and then SequenceEqual compares items pairwise with the default equality comparer, so a lazy
    /// sequence may be enumerated twice.
    /// </summary>
    public static bool SequenceSame<TItem>(this IEnumerable<TItem> lhs, IEnumerable<TItem> rhs)
    {
      bool same = true;

      if (lhs != null && rhs != null && lhs.Count() == rhs.Count())
        same = lhs.SequenceEqual(rhs);
      else if (lhs == null && rhs == null)
        ;
      else
        same = false;

      return same;
    }

    /// <summary>
    /// True when at least one element is Same as item, and false when items is empty. A null items
    /// throws from Any.
    /// </summary>
    public static bool AnySame<TItem>(this TItem item, IEnumerable<TItem> items)
    {
      return items.Any((i) => i.Same(item));
    }

    /// <summary>
    /// True when every element is Same as item, which includes an empty items. A null items throws
    /// from All.
    /// </summary>
    public static bool AllSame<TItem>(this TItem item, IEnumerable<TItem> items)
    {
      return items.All((i) => i.Same(item));
    }
  }
}

#endregion

#region Converters

namespace Lantedex.Utils
{
  /// <summary>
  /// Holds GetCoverter, which picks a TypeConverter for a type, including the generic converter
  /// classes defined below.
  /// </summary>
  public static class Converters
  {
    #region Utilities

    /// <summary>
    /// Returns true for arrays and for constructed Nullable&lt;&gt; and List&lt;&gt; types. Every
    /// other type returns false, Dictionary&lt;,&gt; included.
    /// </summary>
    public static bool IsEnumerable(Type type)
    {
      bool isEnumerable = false;
      if (type.IsArray)
        isEnumerable = true;
      else if (type.IsGenericType)
      {
        if (type.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
          isEnumerable = true;
        else if (type.GetGenericTypeDefinition().Equals(typeof(List<>)))
          isEnumerable = true;
      }

      return isEnumerable;
    }

    /// <summary>
    /// Chooses by the shape of the type. Arrays get an ArrayConverter of the element type,
    /// Nullable&lt;&gt; gets a NullableConverter, and List&lt;&gt; and Dictionary&lt;,&gt; get
    /// ListConverter and DictionaryConverter over their type arguments. Any other generic type
    /// returns null, and non-generic types fall back to TypeDescriptor.
    /// </summary>
    public static TypeConverter GetCoverter(Type type)
    {
      TypeConverter converter = null;

      ConstructorInfo ctor = null;
      // For an array the element type is the single argument, so int[] gives { int }. For generic
      // types the type arguments are used unchanged, so Dictionary<string, int> gives { string,
      // int } to fill both parameters of DictionaryConverter.
      Type[] args = type.IsArray ? new Type[] { type.GetElementType() } : type.GetGenericArguments();

      if (type.IsArray)
      {
        // MakeGenericType closes the open converter class over those arguments, and reflection
        // invokes its parameterless constructor, so each converter class needs a public
        // parameterless constructor.
        ctor = typeof(ArrayConverter<>).MakeGenericType(args).GetConstructor(Type.EmptyTypes);
        converter = ctor.Invoke(null) as TypeConverter;
      }
      else if (type.IsGenericType)
      {
        if (type.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
        {
          converter = new NullableConverter(type);
        }
        else if (type.GetGenericTypeDefinition().Equals(typeof(List<>)))
        {
          ctor = typeof(ListConverter<>).MakeGenericType(args).GetConstructor(Type.EmptyTypes);
          converter = ctor.Invoke(null) as TypeConverter;
        }
        else if (type.GetGenericTypeDefinition().Equals(typeof(Dictionary<,>)))
        {
          ctor = typeof(DictionaryConverter<,>).MakeGenericType(args).GetConstructor(Type.EmptyTypes);
          converter = ctor.Invoke(null) as TypeConverter;
        }
      }
      else
      {
        converter = TypeDescriptor.GetConverter(type);
      }

      return converter;
    }

    #endregion
  }

  /// <summary>
  /// Converts a string, or an array of strings, into T[] by converting each element with the
  /// converter that Common.GetConverter returns for T. In the other direction it passes arrays to
  /// Flatten to produce text.
  /// </summary>
  public class ArrayConverter<T> : TypeConverter
  {
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      if (sourceType == typeof(string))
        return true;

      return base.CanConvertFrom(context, sourceType);
    }

    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      return base.CanConvertTo(context, destinationType);
    }

    /// <summary>
    /// value must not be null, because its runtime type is read first. In an object[], each element
    /// is cast to string, so a non-string element throws InvalidCastException; a string[] is
    /// converted element by element.
    /// </summary>
    public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
    {
      Type type = value.GetType();

      if (type.IsArray)
      {
        Type elemType = type.GetElementType();

        if (elemType.Equals(typeof(object)))
        {
          TypeConverter converter = Common.GetConverter(typeof(T));
          return (value as System.Collections.IEnumerable).Cast<string>().Select(v => (T)converter.ConvertFrom(v)).ToArray();
        }
        else if (elemType.Equals(typeof(string)))
        {
          TypeConverter converter = Common.GetConverter(typeof(T));
          return (value as string[]).Select(v => (T)converter.ConvertFrom(v)).ToArray();
        }

      }
      else if (value is string)
      {
        TypeConverter converter = Common.GetConverter(typeof(T));
        // A lone string becomes a one-element array; for example, "5" with T as int gives new
        // int[] { 5 } when the converter for int accepts it.
        return new T[] { (T)converter.ConvertFrom(value) };
      }

      // Anything else, including arrays of other element types, goes to the base TypeConverter.
      return base.ConvertFrom(context, culture, value);
    }

    /// <summary>
    /// Only a string destination produces a value; for any other destination the method returns
    /// null.
    /// </summary>
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
    {
      object convertTo = null;
      TypeCode code = Type.GetTypeCode(destinationType);
      if (code == TypeCode.String)
      {
        object[] arr = null;
        // A non-array value is wrapped as a single item, so both cases reach Flatten as an
        // object[] with brace and comma separators.
        if (value.GetType().IsArray)
          arr = (value as System.Collections.IEnumerable).Cast<object>().ToArray();
        else
          arr = new object[] { value };
        convertTo = arr.Flatten("{ ", ", ", " }");
      }
      else
      {
        base.ConvertTo(context, culture, value, destinationType);
      }
      return convertTo;
    }
  }

  /// <summary>
  /// Reuses the array conversion from its base class and wraps the result in a List&lt;T&gt;.
  /// </summary>
  public class ListConverter<T> : ArrayConverter<T>
  {
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      if (sourceType == typeof(string))
        return true;

      return base.CanConvertFrom(context, sourceType);
    }

    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      return base.CanConvertTo(context, destinationType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
    {
      List<T> obj = null;

      //because ArrayConverter.ConvertFrom const differs from ToTo in the same way, this thunk doesn't need to be perfect
      object obj2 = base.ConvertFrom(context, culture, value);
      // A null result from the base stays null. Otherwise the T[] built by ArrayConverter is
      // copied into a new list.
      if (obj2 != null)
        obj = new List<T>(obj2 as IEnumerable<T>);

      return obj;
    }

    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
    {
      object convertTo = null;
      TypeCode code = Type.GetTypeCode(destinationType);
      if (code == TypeCode.String)
      {
        // Only generic runtime types are turned into text, and only when the type's GUID string
        // differs from the fixed value below. Every other value, and every non-string destination,
        // yields null.
        if (value.GetType().IsGenericType)
        {
          Guid guid = value.GetType().GUID;
          if ("5af00c2e-048b-3ab3-8ccd-548134771d38" != guid.ToString())
          {
            IEnumerable<object> items = (value as System.Collections.IEnumerable).Cast<object>();
            convertTo = items.Flatten("{ ", ", ", " }");
          }
        }
      }
      else
      {
        base.ConvertTo(context, culture, value, destinationType);
      }
      return convertTo;
    }
  }

  /// <summary>
  /// Reports string as an accepted source type, but any string passed at conversion time throws
  /// ArgumentException. Other sources go to TypeConverter's own handling, and ConvertTo is
  /// inherited unchanged.
  /// </summary>
  public class DictionaryConverter<K, V> : TypeConverter
  {
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      if (sourceType == typeof(string))
        return true;

      return base.CanConvertFrom(context, sourceType);
    }

    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      return base.CanConvertTo(context, destinationType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
    {
      string s = value as string;
      if (s != null)
      {
        throw new ArgumentException("The arguments were not valid in DictionaryConverter.ConvertFrom");
      }

      return base.ConvertFrom(context, culture, value);
    }
  }
}

#endregion

#region Nulls

namespace Lantedex.Utils
{
  /// <summary>
  /// Emptiness tests and null filters for sequences.
  /// </summary>
  public static class NullExtensions
  {
    // Enumerables

    public static bool IsEmpty<TItem>(this IEnumerable<TItem> items)
    {
      // A null sequence does not count as empty here, so IsEmpty(null) is false while
      // IsNullOrEmpty(null) below is true. Count() may enumerate the whole sequence.
      return ((items != null && items.Count() == 0));
    }

    public static bool IsNullOrEmpty<TItem>(this IEnumerable<TItem> items)
    {
      return ((items == null || items.Count() == 0));
    }

    // Non Null

    public static IEnumerable<TItem> NonNull<TItem>(this IEnumerable<TItem> items)
    {
      // Filters lazily, so items are checked only when the result is enumerated. The array and
      // list overloads copy the result into a new collection.
      return items.Where(item => item != null);
    }

    public static TItem[] NonNull<TItem>(this TItem[] items)
    {
      return NonNull((IEnumerable<TItem>)items).ToArray();
    }

    public static List<TItem> NonNull<TItem>(this List<TItem> items)
    {
      return NonNull((IEnumerable<TItem>)items).ToList();
    }
  }
}

#endregion

#region Debug

namespace Lantedex.Utils
{
  /// <summary>
  /// Extensions that write values to System.Diagnostics.Debug and return their input unchanged, so
  /// they can sit inside a call chain. Debug.WriteLine is compiled only when DEBUG is defined, so
  /// in builds without it these methods only return their input.
  /// </summary>
  public static class DebugExtensions
  {
    //
    // straight to string
    //
    public static Exception Debug(this Exception ex)
    {
      // Writes only the message, without the stack trace or any inner exception.
      System.Diagnostics.Debug.WriteLine(ex.Message);
      return ex;
    }

    //
    // anything
    //
    public static TItem Debug<TItem>(this TItem item)
    {
      System.Diagnostics.Debug.WriteLine(item);
      return item;
    }

    /// <summary>
    /// args are not used as format arguments. The item's text is followed by the result of passing
    /// args to Flatten with space separators, and a null item throws from ToString.
    /// </summary>
    public static TItem Debug<TItem>(this TItem item, params object[] args)
    {
      //
      // barf, barf format first argument argh
      //
      System.Diagnostics.Debug.WriteLine(item.ToString() + args.Flatten(" ", " ", " "));
      return item;
    }

    /// <summary>
    /// Calls the single-item Debug on each element through ForEach and returns the same sequence,
    /// which any later consumer enumerates again.
    /// </summary>
    public static IEnumerable<TItem> Debug<TItem>(this IEnumerable<TItem> items)
    {
      items.ForEach(i => i.Debug());
      return items;
    }

    public static TItem[] Debug<TItem>(this TItem[] items)
    {
      items.ForEach(i => i.Debug());
      return items;
    }

    public static List<TItem> Debug<TItem>(this List<TItem> items)
    {
      items.ForEach(i => i.Debug());
      return items;
    }

    //
    // format
    //
    public static string Debug(this string format, params object[] args)
    {
      // Here the string is a composite format whose placeholders are filled from args; for
      // example, "{0} rows".Debug(3) writes "3 rows".
      System.Diagnostics.Debug.WriteLine(format, args);
      return format;
    }

    /// <summary>
    /// Applies the same args to every format string in the sequence.
    /// </summary>
    public static IEnumerable<string> Debug(this IEnumerable<string> formats, params object[] args)
    {
      formats.ForEach(f => f.Debug(args));
      return formats;
    }

    public static string[] Debug(this string[] formats, params object[] args)
    {
      formats.ForEach(f => f.Debug(args));
      return formats;
    }

    public static List<string> Debug(this List<string> formats, params object[] args)
    {
      formats.ForEach(f => f.Debug(args));
      return formats;
    }
  }
}

#endregion

#region Data

namespace Lantedex.Utils
{
  /// <summary>
  /// Shortcuts for walking and picking items from a DataSet, DataTable, DataRow or DataColumn,
  /// built on sequence helpers such as ForEach, Head and Tail.
  /// </summary>
  public static class DataExtensions
  {
    #region Columns

    /// <summary>
    /// Collects a column's values by reading each row of its table at the column's ordinal, in row
    /// order. DataRow.ItemArray builds a new array per row, so a table with n rows and m columns
    /// allocates n arrays of m values.
    /// </summary>
    public static object[] ItemArray(this DataColumn dc)
    {
      List<object> items = new List<object>();
      foreach (DataRow dr in dc.Table.Rows)
        items.Add(dr.ItemArray[dc.Ordinal]);

      return items.ToArray();
    }

    public static string[] ColumnNames(this DataTable dt)
    {
      return ColumnNames(dt.Columns);
    }

    /// <summary>
    /// Returns the names in the collection's column order.
    /// </summary>
    public static string[] ColumnNames(this DataColumnCollection dcc)
    {
      List<string> names = new List<string>();
      dcc.ForEachCol(dc => names.Add(dc.ColumnName));
      return names.ToArray();
    }

    #endregion

    #region ForEach

    /// <summary>
    /// Column visitors are named ForEachCol, so a DataTable can have ForEach over its rows and
    /// ForEachCol over its columns without the two overloads competing for one lambda.
    /// </summary>
    public static void ForEach(this DataSet ds, Action<DataTable> action)
    {
      ds.Tables.ForEach(action);
    }

    public static void ForEach(this DataTableCollection dtc, Action<DataTable> action)
    {
      foreach (DataTable dt in dtc)
        action(dt);
    }

    public static void ForEach(this DataTable dt, Action<DataRow> action)
    {
      dt.Rows.ForEach(action);
    }

    public static void ForEach(this DataRowCollection drc, Action<DataRow> action)
    {
      foreach (DataRow dr in drc)
        action(dr);
    }

    public static void ForEachCol(this DataTable dt, Action<DataColumn> action)
    {
      dt.Columns.ForEachCol(action);
    }

    public static void ForEachCol(this DataColumnCollection dcc, Action<DataColumn> action)
    {
      foreach (DataColumn dc in dcc)
        action(dc);
    }

    public static void ForEach(this DataRow dr, Action<object> action)
    {
      dr.ItemArray.ForEach(action);
    }

    public static void ForEach(this DataColumn dc, Action<object> action)
    {
      dc.ItemArray().ForEach(action);
    }

    #endregion

    #region Head /  Non-Terminating

    /// <summary>
    /// Each Head, Tail and Last overload casts the data collection to a typed sequence and hands it
    /// to the sequence method of the same name. Names ending in Col work on a table's columns, and
    /// the others work on its rows.
    /// </summary>
    public static DataTable Head(this DataSet ds)
    {
      return ds.Tables.Cast<DataTable>().Head();
    }

    public static DataRow Head(this DataTable dt)
    {
      return dt.Rows.Cast<DataRow>().Head();
    }

    public static DataColumn HeadCol(this DataTable dt)
    {
      return dt.Columns.Cast<DataColumn>().Head();
    }

    public static object Head(this DataRow dr)
    {
      return dr.ItemArray.Head();
    }

    public static object Head(this DataColumn dc)
    {
      return dc.ItemArray().Head();
    }

    #endregion

    #region Tail /  Non-Terminating

    public static IEnumerable<DataTable> Tail(this DataSet ds)
    {
      return ds.Tables.Cast<DataTable>().Tail();
    }

    public static IEnumerable<DataRow> Tail(this DataTable dt)
    {
      return dt.Rows.Cast<DataRow>().Tail();
    }

    public static IEnumerable<DataColumn> TailCol(this DataTable dt)
    {
      return dt.Columns.Cast<DataColumn>().Tail();
    }

    public static IEnumerable<object> Tail(this DataRow dr)
    {
      return dr.ItemArray.Tail();
    }

    public static IEnumerable<object> Tail(this DataColumn dc)
    {
      return dc.ItemArray().Tail();
    }

    #endregion

    #region Last /  Terminating

    public static DataTable Last(this DataSet ds)
    {
      return ds.Tables.Cast<DataTable>().Last();
    }

    public static DataRow Last(this DataTable dt)
    {
      return dt.Rows.Cast<DataRow>().Last();
    }

    public static DataColumn LastCol(this DataTable dt)
    {
      return dt.Columns.Cast<DataColumn>().Last();
    }

    public static object Last(this DataRow dr)
    {
      return dr.ItemArray.Last();
    }

    public static object Last(this DataColumn dc)
    {
      return dc.ItemArray().Last();
    }

    #endregion
  }
}

#endregion
