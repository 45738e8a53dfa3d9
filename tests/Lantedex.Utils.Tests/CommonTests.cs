/*
 * Tests the static Common class across a wide range of helpers. These include alphabet arrays and
 * bit views, embedded resources, class depth and variable names, and enum text. They also cover
 * running external commands, reflection setters that convert text to a member's type, converters
 * for arrays, lists and nullables, work weeks, and wildcard patterns. The rest find, copy, move
 * and delete files under the TempFolder root. The process tests start /bin/sh, /bin/echo and
 * /bin/chmod, so they need a Unix-like system.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Lantedex.Utils;
using Xunit;

namespace Lantedex.Utils.Tests
{
    /// <summary>
    /// Each named value other than None is a single bit, so Red | Blue is 5. EnumExtensionsTests
    /// uses this type as well.
    /// </summary>
    [Flags]
    public enum Color { None = 0, Red = 1, Green = 2, Blue = 4 }

    public class CommonTests : TempFolder
    {
        /// <summary>
        /// Target mixes properties, fields and methods. That lets InvokeSetMember be checked on
        /// each member kind and on arrays, lists, a nullable and a dictionary.
        /// </summary>
        public class Target
        {
            public int Number { get; set; }
            public int[] Numbers;
            public List<int> List { get; set; }
            public int? Maybe { get; set; }
            public Dictionary<string, int> Map { get; set; }
            public int N;
            public string[] Names;
            public void M(int n, string[] names) { N = n; Names = names; }
            public void OnlyNames(string[] names) { Names = names; }
        }

        public class Person
        {
            public string Name { get; set; }
            public int Age { get; set; }
        }

        /// <summary>
        /// Name matches Person, but Age is long where Person's is int. Cloning between the two
        /// therefore shows what happens to a same-named property whose type differs.
        /// </summary>
        public class Pet
        {
            public string Name { get; set; }
            public long Age { get; set; }
        }

        [Fact]
        public void AlphabetsAndBits()
        {
            Assert.Equal("abcdefghijklmnopqrstuvwxyz", new string(Common.atoz));
            Assert.Equal("ABCDEFGHIJKLMNOPQRSTUVWXYZ", new string(Common.ATOZ));
            // 5 is binary 101, padded on the left with zeros to 32 characters.
            Assert.Equal(new string('0', 29) + "101", Common.BitView(5));
            // 13 is 8 + 4 + 1, and the flags come back highest bit first.
            Assert.Equal(new[] { 8, 4, 1 }, Common.ExtractFlags(13));
        }

        [Fact]
        public void GetEmbeddedResource_ReadsTextOfTheCallersAssembly()
        {
            // The name is looked up in the calling assembly, which here is this test assembly. The
            // é checks that a non-ASCII character survives the read.
            Assert.Equal("embedded text é\n", this.GetEmbeddedResource("Lantedex.Utils.Tests.resource.txt"));
            // An unknown name throws a plain Exception, and the test matches its exact message
            // text.
            var ex = Assert.Throws<Exception>(() => this.GetEmbeddedResource("nope.txt"));
            Assert.Equal("Embedded resource nope.txt doesn't exists", ex.Message);
        }

        [Fact]
        public void TypeFacts_DepthAndVariableName()
        {
            // Depth counts base classes down to object. object gives 0 and string gives 1.
            // ArgumentNullException passes through ArgumentException, SystemException and
            // Exception to object, giving 4. An interface has no base type, so it gives 0.
            Assert.Equal(0, Common.Depth(typeof(object)));
            Assert.Equal(1, Common.Depth(typeof(string)));
            Assert.Equal(4, Common.Depth(typeof(ArgumentNullException)));
            Assert.Equal(0, Common.Depth(typeof(IDisposable)));
            var myVar = 1;
            // The lambda captures myVar, so the name is taken from the captured variable.
            Assert.Equal("myVar", Common.GetVariableName(() => myVar));
        }

        [Fact]
        public void EnumNotation_RoundTrips()
        {
            // The text is the enum's full type name followed by the member name, and
            // EnumFromString reads that same form back. A null enum gives null.
            Assert.Equal("Lantedex.Utils.Tests.Color.Red", Common.EnumToString(Color.Red));
            Assert.Equal(Color.Red, Common.EnumFromString("Lantedex.Utils.Tests.Color.Red"));
            Assert.Null(Common.EnumToString(null));
        }

        [Fact]
        public void RunCommand_GivesStdoutThenStderr()
        {
            // The expected text has no newlines, so the output is trimmed. When stderr has text,
            // it follows stdout after the words stderr =.
            Assert.Equal("hello world", Common.RunCommand("/bin/echo", "hello world"));
            Assert.Equal("out stderr = err", Common.RunCommand("/bin/sh", "-c \"echo out; echo err 1>&2\""));
        }

        [Fact]
        public void RunCommandAndRunProcess_StartAnExecutableByItsFullPath()
        {
            var tool = At("tool.sh");
            File.WriteAllText(tool, "#!/bin/sh\necho tool\n");
            // chmod makes the script executable, so both calls below can start it directly by its
            // full path.
            Common.RunCommand("/bin/chmod", "+x " + tool);

            Assert.Equal("tool", Common.RunCommand(tool, ""));
            Assert.Equal(0, Common.RunProcess(tool, ""));
        }

        [Fact]
        public void RunProcess_GivesExitCodeAndEachLine()
        {
            var stdout = new List<string>();
            var stderr = new List<string>();
            // e.Data is null when a stream closes, so the handlers skip it. The locks guard the
            // lists because stdout and stderr events can arrive on different threads.
            int code = Common.RunProcess("/bin/sh", "-c \"echo a; echo b; echo c 1>&2; exit 3\"",
                (s, e) => { lock (stdout) if (e.Data != null) stdout.Add(e.Data); },
                (s, e) => { lock (stderr) if (e.Data != null) stderr.Add(e.Data); });

            // The exit code 3 set by the script is returned unchanged, and each output line
            // arrives without its newline.
            Assert.Equal(3, code);
            Assert.Equal(new[] { "a", "b" }, stdout);
            Assert.Equal(new[] { "c" }, stderr);
        }

        [Fact]
        public void InvokeSetMember_ConvertsTextToTheMemberType()
        {
            var t = new Target();
            // Values arrive as text and are converted to the member's type: one value for a scalar
            // or a nullable, several for an array or a list.
            Common.InvokeSetMember(typeof(Target).GetProperty("Number"), t, "42");
            Common.InvokeSetMember(typeof(Target).GetField("Numbers"), t, "1", "2", "3");
            Common.InvokeSetMember(typeof(Target).GetProperty("List"), t, "1", "2");
            Common.InvokeSetMember(typeof(Target).GetProperty("Maybe"), t, "7");

            Assert.Equal(42, Common.InvokeGetMember(typeof(Target).GetProperty("Number"), t));
            Assert.Equal(new[] { 1, 2, 3 }, t.Numbers);
            Assert.Equal(new List<int> { 1, 2 }, t.List);
            Assert.Equal(7, t.Maybe);
            // A dictionary member is expected to reject the braced text with ArgumentException.
            Assert.Throws<ArgumentException>(() => Common.InvokeSetMember(typeof(Target).GetProperty("Map"), t, "{ a, 1 }"));
        }

        [Fact]
        public void InvokeSetMember_MethodsLastArrayParameterTakesTheRemainingValues()
        {
            var t = new Target();
            // The first value fills n, and the remaining values, a and b, are gathered into the
            // last parameter, the string array.
            Common.InvokeSetMember(typeof(Target).GetMethod("M"), t, "3", "a", "b");
            Assert.Equal(3, t.N);
            Assert.Equal(new[] { "a", "b" }, t.Names);

            Common.InvokeSetMember(typeof(Target).GetMethod("OnlyNames"), t, "a", "b");
            Assert.Equal(new[] { "a", "b" }, t.Names);
            // A single value is still wrapped in an array when that array is the method's only
            // parameter.
            Common.InvokeSetMember(typeof(Target).GetMethod("OnlyNames"), t, "a");
            Assert.Equal(new[] { "a" }, t.Names);
        }

        [Fact]
        public void GetConverter_ArrayRendersItsElements()
        {
            // Arrays render their elements between "{ " and " }", separated by ", ". This is the
            // same form ParseArray reads.
            Assert.Equal("{ 1, 2 }", Common.GetConverter(typeof(int[])).ConvertToString(new[] { 1, 2 }));
            Assert.Equal("{ a, b }", Common.GetConverter(typeof(string[])).ConvertToString(new[] { "a", "b" }));
        }

        [Fact]
        public void GetConverter_ListRendersItsElements()
        {
            Assert.Equal("{ 1, 2 }", Common.GetConverter(typeof(List<int>)).ConvertToString(new List<int> { 1, 2 }));
            Assert.Equal("{ a, b }", Common.GetConverter(typeof(List<string>)).ConvertToString(new List<string> { "a", "b" }));
        }

        [Fact]
        public void Converters_BuildFromTheGenericArguments()
        {
            Assert.True(Converters.IsEnumerable(typeof(List<int>)));
            // For List<int>, GetCoverter gives a ListConverter<int>, and its ConvertFrom turns a
            // string array into a typed list.
            var list = Assert.IsType<ListConverter<int>>(Converters.GetCoverter(typeof(List<int>)));
            Assert.Equal(new List<int> { 4, 5 }, list.ConvertFrom(new[] { "4", "5" }));
            // A nullable type gets the framework's NullableConverter.
            Assert.IsType<System.ComponentModel.NullableConverter>(Converters.GetCoverter(typeof(int?)));
        }

        [Fact]
        public void ParseArray_ReadsBracedListsOnly()
        {
            object output = null;
            // A braced list is split, and each part is converted to int.
            Assert.True(Common.ParseArray<int>("{ 1, 2, 3 }", ref output));
            Assert.Equal(new[] { 1, 2, 3 }, output);

            // Text without braces returns false but still sets output, to a one-element string
            // array holding the raw text. Callers must therefore check the result before trusting
            // output.
            Assert.False(Common.ParseArray<int>("5", ref output));
            Assert.Equal(new[] { "5" }, output);
        }

        [Fact]
        public void Dates_WorkWeekAndOsFriendlyText()
        {
            // 14 December 2026 is expected as week 51. For 29 December 2026 the year part becomes
            // 2027 with week 01, so the year follows the week rather than the date.
            Assert.Equal("202651", Common.GetWorkWeek(new DateTime(2026, 12, 14)));
            Assert.Equal("202701", Common.GetWorkWeek(new DateTime(2026, 12, 29)));
            var culture = CultureInfo.CurrentCulture;
            // Under ar-SA the culture's default calendar is not Gregorian. Repeating the call
            // there checks that the result does not depend on the current culture, and the finally
            // restores the culture.
            CultureInfo.CurrentCulture = new CultureInfo("ar-SA");
            try { Assert.Equal("202651", Common.GetWorkWeek(new DateTime(2026, 12, 14))); }
            finally { CultureInfo.CurrentCulture = culture; }
            // The formatted date and time must contain no slash and no colon.
            Assert.DoesNotMatch("[/:]", Common.FormatDateTimeForOs(new DateTime(2026, 12, 14, 15, 4, 5)));
        }

        [Fact]
        public void Patterns_FromWildcardsAndPaths()
        {
            // * becomes .*, ? becomes a single dot, and a literal dot is escaped. The whole
            // pattern is anchored at both ends.
            Assert.Equal(@"^.*\.c.$", Common.WildcardToRegex("*.c?"));
            Assert.Equal(@"a\\b", Common.StringToRegexPattern(@"a\b"));
        }

        [Fact]
        public void FindFiles_FiltersBySizeAndExclusions()
        {
            var src = Tree("src", "x.txt", "a/y.txt", "a/z.log");
            File.WriteAllBytes(At("src", "big.txt"), new byte[4096]);

            // With the bool set to true, matches from every level come back as bare file names.
            // The false call further down returns full paths instead.
            Assert.Equal(new[] { "big.txt", "x.txt", "y.txt" },
                Common.FindFiles(src, SearchOption.AllDirectories, true, "*.txt").OrderBy(f => f));
            // The 4096-byte file is expected to report 0.004 MB.
            Assert.Equal(0.004, Common.GetFileSizeInMB(At("src", "big.txt")));
            // The 0.001 MB limit drops big.txt, whose size is above it, and keeps the empty files.
            Assert.Equal(new[] { "x.txt", "y.txt" },
                Common.FindFiles(src, SearchOption.AllDirectories, 0.001, true, "*.txt").OrderBy(f => f));
            // Any path containing /a/ is excluded, which removes y.txt.
            Assert.Equal(new[] { At("src", "big.txt"), At("src", "x.txt") },
                Common.FindFiles(src, SearchOption.AllDirectories, new[] { "/a/" }, false, "*.txt").OrderBy(f => f));
        }

        [Fact]
        public void FindFiles_MissingFolderIsNull_NoPatternThrows()
        {
            // A folder that does not exist gives null rather than an empty array. That is why
            // Program falls back with ?? new string[0].
            Assert.Null(Common.FindFiles(At("missing"), SearchOption.TopDirectoryOnly, false, "*"));
            // Calling with no pattern at all throws ArgumentException.
            Assert.Throws<ArgumentException>(() => Common.FindFiles(Root, SearchOption.TopDirectoryOnly, false));
        }

        [Fact]
        public void CopyFiles_Recursive_KeepsSubfolders()
        {
            var src = Tree("src", "x.txt", "a/y.txt");
            // The source is given once with a trailing slash and once without, and both keep
            // a/y.txt in its subfolder. The third copy uses a folder name containing (, ) and +.
            Common.CopyFiles(src + "/", At("dst"), SearchOption.AllDirectories, "*.txt");
            Assert.Equal(new[] { "a/y.txt", "x.txt" }, Files(At("dst")));
            Common.CopyFiles(src, At("bare"), SearchOption.AllDirectories, "*.txt");
            Assert.Equal(new[] { "a/y.txt", "x.txt" }, Files(At("bare")));
            Common.CopyFiles(Tree("s(1)+", "x.txt", "a/y.txt") + "/", At("odd"), SearchOption.AllDirectories, "*.txt");
            Assert.Equal(new[] { "a/y.txt", "x.txt" }, Files(At("odd")));
        }

        [Fact]
        public void CopyFiles_WtlFileGetsAnXmlExtension()
        {
            // A matched .wtl file gets .xml appended to its full name.
            Common.CopyFiles(Tree("src", "m.wtl"), At("dst"), SearchOption.TopDirectoryOnly, "*.wtl");
            Assert.Equal(new[] { "m.wtl.xml" }, Files(At("dst")));
        }

        [Fact]
        public void CopyFiles_Rename_OneOrSeveral()
        {
            var src = Tree("src", "x.txt", "y.txt");
            // With one match, the new name replaces the stem and the extension is kept. With
            // several matches, it becomes a prefix joined by a dot, so the copies keep distinct
            // names.
            Common.CopyFiles(src, At("one"), "renamed", SearchOption.TopDirectoryOnly, "x.txt");
            Common.CopyFiles(src, At("all"), "renamed", SearchOption.TopDirectoryOnly, "*.txt");

            Assert.Equal(new[] { "renamed.txt" }, Files(At("one")));
            Assert.Equal(new[] { "renamed.x.txt", "renamed.y.txt" }, Files(At("all")));
        }

        [Fact]
        public void MoveFilesAndDeleteFiles()
        {
            var src = Tree("src", "x.txt", "y.log");
            // MoveFiles returns the destination paths of the files it moved. The .log file stays
            // in the source.
            Assert.Equal(new[] { At("dst", "x.txt") }, Common.MoveFiles(src, At("dst"), SearchOption.TopDirectoryOnly, "*.txt"));
            Assert.Equal(new[] { "y.log" }, Files(src));

            Common.DeleteFiles(src, SearchOption.TopDirectoryOnly, "*.log");
            Assert.Empty(Files(src));
        }

        [Fact]
        public void MoveFiles_LeavesExcludedFilesInPlace()
        {
            // A file named after the entry assembly is expected to stay in the source, just like
            // keep.txt, which is excluded by name.
            var self = System.Reflection.Assembly.GetEntryAssembly().GetName().Name + ".txt";
            var src = Tree("src", "a.txt", "keep.txt", self);
            Assert.Equal(new[] { At("dst", "a.txt") }, Common.MoveFiles(src, At("dst"), SearchOption.TopDirectoryOnly, new[] { "keep" }, "*.txt"));
            Assert.Equal(new[] { "keep.txt", self }.OrderBy(f => f), Files(src));
        }

        [Fact]
        public void PropertyTables()
        {
            var p = new Person { Name = "Ann", Age = 3 };
            Func<System.Reflection.PropertyInfo, bool> all = _ => true;

            // Pairs are expected in property order, Name then Age, with their values boxed.
            Assert.Equal(new[] { new KeyValuePair<string, object>("Name", "Ann"), new KeyValuePair<string, object>("Age", 3) },
                Common.OutputKeyValuePairs(p, all));
            // AssertNx2 and Assert2xN accept what the matching Output method builds, and null
            // fails.
            Assert.True(Common.AssertNx2(Common.OutputObjectArraysNx2(p, all)));
            Assert.False(Common.AssertNx2(null));
            Assert.True(Common.Assert2xN(Common.OutputObjectArrays2xN(p, all)));
            Assert.Equal(new[] { "Age" }, Common.GetPropertyNames(p, pi => pi.PropertyType == typeof(int)));
            // Person declares properties only, so GetFields is expected to find nothing.
            Assert.Empty(Common.GetFields(p, _ => true));
        }

        [Fact]
        public void Clone_CopiesPropertiesOfSameNameAndType()
        {
            // Name is copied, but Age stays 9 because Person.Age is int while Pet.Age is long.
            var pet = (Pet)new Person { Name = "Ann", Age = 3 }.CloneTo(new Pet { Age = 9 });
            Assert.Equal("Ann", pet.Name);
            Assert.Equal(9, pet.Age);

            // CloneFrom copies the other way, from the argument into the receiver.
            var person = (Person)new Person().CloneFrom(new Person { Name = "Bo", Age = 4 });
            Assert.Equal(4, person.Age);
        }
    }
}
