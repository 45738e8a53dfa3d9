/*
 * Tests the helper types that sit beside Common: the creation-date comparer, GenericSerializer and
 * the null-tolerant comparison and emptiness extensions. It also covers the Debug extensions that
 * write to trace listeners and the head, tail and last helpers for DataSet, DataTable, DataRow and
 * DataColumn. GenericSerializer is exercised with text, files, XmlWriter and XmlReader, and with
 * extra known types. Because the class derives from TempFolder, its file tests work under that
 * folder's Root.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using Lantedex.Utils;
using Xunit;

namespace Lantedex.Utils.Tests
{
    public class Animal { public string Name; }
    public class Dog : Animal { public bool Barks; }
    /// <summary>
    /// Star is declared as Animal, so putting a Dog in it is what makes the extra-types overloads
    /// of GenericSerializer necessary.
    /// </summary>
    public class Zoo { public Animal Star; }

    public class CommonHelpersTests : TempFolder
    {
        [Fact]
        public void FileCreationDateComparer_SortsOlderFirst()
        {
            File.WriteAllText(At("old.txt"), "");
            // The pause gives the two files different creation times, so the comparer cannot see a
            // tie.
            Thread.Sleep(50);
            File.WriteAllText(At("new.txt"), "");

            // The list starts with the newest file first, so the comparer has to reorder it.
            var files = new List<string> { At("new.txt"), At("old.txt") };
            files.Sort(new FileCreationDateComparer());
            Assert.Equal(new[] { At("old.txt"), At("new.txt") }, files);
        }

        [Fact]
        public void GenericSerializer_RoundTripsThroughTextAndFile()
        {
            var xml = GenericSerializer.Serialize(new Animal { Name = "Rex" });
            Assert.Equal("Rex", GenericSerializer.Deserialize<Animal>(xml).Name);

            GenericSerializer.SaveAs(new Animal { Name = "Ann" }, At("dir", "zoo.xml"));
            Assert.Equal("Ann", GenericSerializer.Open<Animal>(At("dir", "zoo.xml")).Name);

            var cwd = Directory.GetCurrentDirectory();
            // The bare file name has no directory part, so it is resolved against the working
            // directory. Switching that directory to Root puts the file where the assertion reads
            // it, and the finally restores the directory even if SaveAs throws.
            Directory.SetCurrentDirectory(Root);
            try { GenericSerializer.SaveAs(new Animal { Name = "Bo" }, "bare.xml"); }
            finally { Directory.SetCurrentDirectory(cwd); }
            Assert.Equal("Bo", GenericSerializer.Open<Animal>(At("bare.xml")).Name);
        }

        [Fact]
        public void GenericSerializer_DerivedMemberNeedsExtraTypes()
        {
            var zoo = new Zoo { Star = new Dog { Name = "Rex", Barks = true } };
            var extra = new[] { typeof(Dog) };
            // Without Dog among the known types, serializing the derived object is expected to
            // throw InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => GenericSerializer.Serialize(zoo));

            // Writing and reading both need the same extra types to carry the Dog through.
            var back = GenericSerializer.Deserialize<Zoo>(GenericSerializer.Serialize(zoo, extra), extra);
            Assert.True(((Dog)back.Star).Barks);

            GenericSerializer.SaveAs(zoo, At("zoo.xml"), extra);
            Assert.Equal("Rex", GenericSerializer.Open<Zoo>(At("zoo.xml"), extra).Star.Name);
        }

        [Fact]
        public void GenericSerializer_XmlWriterAndReader()
        {
            var text = new StringWriter();
            using (var writer = XmlWriter.Create(text))
                GenericSerializer.Serialize(new Animal { Name = "Rex" }, writer);
            using (var reader = XmlReader.Create(new StringReader(text.ToString())))
                Assert.Equal("Rex", GenericSerializer.Deserialize<Animal>(reader).Name);
        }

        [Fact]
        public void GenericSerializer_MissingFileOrEmptyTextGiveDefault()
        {
            // A missing file, empty text, and null text passed with extra types are each expected
            // to give the default, which is null for a class, rather than throw.
            Assert.Null(GenericSerializer.Open<Animal>(At("missing.xml")));
            Assert.Null(GenericSerializer.Deserialize<Animal>(""));
            Assert.Null(GenericSerializer.Deserialize<Animal>((string)null, new[] { typeof(Dog) }));
        }

        [Fact]
        public void Same_ToleratesNulls()
        {
            string none = null;
            // Same is called as an extension, so a null receiver does not throw: two nulls count
            // as the same, and null against a value does not.
            Assert.True(none.Same(null));
            Assert.False("a".Same(null));
            Assert.True("a".Same("a"));
            Assert.False(new[] { 1, 2 }.SequenceSame(new[] { 1 }));
            Assert.True(new[] { 1, 2 }.SequenceSame(new[] { 1, 2 }));
            Assert.True(((int[])null).SequenceSame(null));
            // AnySame is true because one element, the null, matches. AllSame is false because
            // null differs from "a".
            Assert.True(none.AnySame(new[] { "a", null }));
            Assert.False("a".AllSame(new[] { "a", null }));
        }

        [Fact]
        public void NullExtensions()
        {
            int[] none = null;
            // IsEmpty is false for null while IsNullOrEmpty is true, so a caller picks whether
            // null counts as empty.
            Assert.False(none.IsEmpty());
            Assert.True(new int[0].IsEmpty());
            Assert.True(none.IsNullOrEmpty());
            // NonNull drops the null items and keeps the order of the rest, for both arrays and
            // lists.
            Assert.Equal(new[] { "a" }, new[] { "a", null }.NonNull());
            Assert.Equal(new List<string> { "a" }, new List<string> { null, "a" }.NonNull());
        }

        [Fact]
        public void Debug_WritesToTheTraceListeners()
        {
            var text = new StringWriter();
            var listener = new System.Diagnostics.TextWriterTraceListener(text);
            // Debug.Listeners is static and shared, so the listener is removed in finally. That
            // keeps this writer from collecting other tests' output after the test ends.
            System.Diagnostics.Debug.Listeners.Add(listener);
            try
            {
                // Debug returns its receiver, so it can sit inside an expression.
                Assert.Equal(5, 5.Debug());
                "x={0}".Debug(6);
                // The sequence form writes each element on its own line, and the exception form
                // writes the Message.
                DebugExtensions.Debug(new[] { 7, 8 });
                new Exception("boom").Debug();
                listener.Flush();
            }
            finally
            {
                System.Diagnostics.Debug.Listeners.Remove(listener);
            }
            // Every call ends its output with a newline, so splitting on \n leaves an empty last
            // entry.
            Assert.Equal(new[] { "5", "x=6", "7", "8", "boom", "" }, text.ToString().Split('\n'));
        }

        [Fact]
        public void DataExtensions_TablesRowsAndColumns()
        {
            // One table with columns c1 and c2 and rows (a, b) and (c, d) gives each head, tail
            // and last helper a distinct expected value.
            var set = new DataSet();
            var table = set.Tables.Add("t");
            table.Columns.Add("c1");
            table.Columns.Add("c2");
            table.Rows.Add("a", "b");
            table.Rows.Add("c", "d");

            Assert.Equal(new[] { "c1", "c2" }, table.ColumnNames());
            Assert.Equal(new object[] { "c", "d" }, table.Last().ItemArray);
            Assert.Equal(new object[] { "b", "d" }, table.LastCol().ItemArray());
            Assert.Same(table, set.Head());
            Assert.Same(table, set.Last());
            // The set holds a single table, so its tail is empty rather than null.
            Assert.Empty(set.Tail());
            Assert.Equal("a", table.Head().Head());
            Assert.Equal(new object[] { "b" }, table.Head().Tail());
            Assert.Equal("b", table.Head().Last());
            Assert.Equal("c1", table.HeadCol().ColumnName);
            Assert.Equal("c", table.HeadCol().Last());
            Assert.Equal(new object[] { "c" }, table.HeadCol().Tail());
            Assert.Equal("a", table.HeadCol().Head());
            Assert.Equal("c2", table.TailCol().Single().ColumnName);
            Assert.Equal("c", table.Tail().Single()[0]);

            var seen = new List<object>();
            // Tables, then rows, then items are visited in order, giving a, b, c, d. ForEachCol
            // then goes column by column, giving a, c, b, d.
            set.ForEach(t => t.ForEach(r => r.ForEach(seen.Add)));
            table.ForEachCol(c => c.ForEach(seen.Add));
            Assert.Equal(new object[] { "a", "b", "c", "d", "a", "c", "b", "d" }, seen);
        }
    }
}
