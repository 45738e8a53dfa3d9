/*
 * Tests the file extensions that work on path strings. They cover text and line reading and
 * writing, extension checks, file creation and finding files by predicate. Copy, move and delete
 * by pattern are checked too, each returning how many files it handled.
 */
using System.IO;
using Lantedex.Utils;
using Xunit;

namespace Lantedex.Utils.Tests
{
    public class FileExtensionsTests : TempFolder
    {
        [Fact]
        public void ReadAndWriteText()
        {
            "hello".WriteText(At("a.txt"));
            new[] { "1", "2" }.WriteLines(At("b.txt"));

            Assert.Equal("hello", At("a.txt").ReadText());
            Assert.Equal(new[] { "1", "2" }, At("b.txt").ReadLines());
            // Reading a missing file gives null from both calls rather than throwing.
            Assert.Null(At("missing.txt").ReadText());
            Assert.Null(At("missing.txt").ReadLines());
        }

        [Fact]
        public void HasExtAndCreateFile()
        {
            Assert.True("a.txt".HasExt(".txt"));
            // The extension check is case-sensitive, so .TXT does not match .txt.
            Assert.False("a.TXT".HasExt(".txt"));

            // Passing xml creates a.xml in place of a.txt, while the call without an argument
            // keeps the .txt name.
            At("a.txt").CreateFile("xml");
            At("b.txt").CreateFile();
            Assert.True(At("a.xml").FileExists());
            Assert.False(At("a.txt").FileExists());
            Assert.Equal(new[] { At("b.txt") }, Root.FindFiles(f => f.EndsWith(".txt")));
        }

        [Fact]
        public void CopyMoveDeleteByPattern_CountWhatTheyDid()
        {
            var src = Tree("src", "x.txt", "y.txt", "z.log", "a/w.txt");
            Directory.CreateDirectory(At("copy"));
            Directory.CreateDirectory(At("move"));

            // The true flag also searches subfolders, picking up a/w.txt, and all three copies
            // land flat in copy.
            Assert.Equal(3, src.CopyFiles(At("copy"), "*.txt", true));
            Assert.Equal(new[] { "w.txt", "x.txt", "y.txt" }, Files(At("copy")));
            // Without the flag, only top-level files move, so a/w.txt stays behind.
            Assert.Equal(2, src.MoveFiles(At("move"), "*.txt"));
            Assert.Equal(new[] { "a/w.txt", "z.log" }, Files(src));
            Assert.Equal(1, src.DeleteFiles("*.log"));
            // The predicate overload deletes only the files it accepts, here x.txt.
            Assert.Equal(1, At("move").DeleteFiles(f => f.EndsWith("x.txt")));
            Assert.Equal(new[] { "y.txt" }, Files(At("move")));
        }
    }
}
