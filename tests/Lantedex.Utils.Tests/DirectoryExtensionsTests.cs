/*
 * Tests the directory extension methods that work on path strings. They cover copying and moving
 * one tree with or without recursion, and copying, moving and deleting the subfolders of a folder.
 * They also cover Parent and DeleteDirectory. Each tree is built under the TempFolder root from
 * TreeFiles.
 */
using System.IO;
using Lantedex.Utils;
using Xunit;

namespace Lantedex.Utils.Tests
{
    public class DirectoryExtensionsTests : TempFolder
    {
        /// <summary>
        /// The files sit at three depths, so recursive and top-level-only copies give different
        /// results.
        /// </summary>
        static readonly string[] TreeFiles = { "a/b/z.txt", "a/y.txt", "x.txt" };

        [Fact]
        public void CopyDirectory_Recursive_CopiesExactlyTheTree()
        {
            var src = Tree("src", TreeFiles);
            var dst = At("dst");

            Assert.True(src.CopyDirectory(dst, true));
            Assert.Equal(TreeFiles, Files(dst));
            Assert.Equal(TreeFiles, Files(src));
        }

        [Fact]
        public void CopyDirectory_NotRecursive_CopiesTopLevelFilesOnly()
        {
            // Without the recursive flag, only x.txt, the one file at the top, is copied.
            Assert.True(Tree("src", TreeFiles).CopyDirectory(At("dst")));
            Assert.Equal(new[] { "x.txt" }, Files(At("dst")));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void MoveDirectory_MovesTheTree(bool recursive)
        {
            var src = Tree("src", TreeFiles);
            var dst = At("dst");

            // A move carries the whole tree whatever the flag is, and the source folder no longer
            // exists afterwards.
            Assert.True(src.MoveDirectory(dst, recursive));
            Assert.Equal(TreeFiles, Files(dst));
            Assert.False(src.DirectoryExists());
        }

        [Fact]
        public void Directories_RecursiveKeepEachTreeWhole()
        {
            var src = Tree("src", TreeFiles);
            // Only subfolders matching * are copied: src has one, a. The file x.txt at its top is
            // left out, and the return value counts folders.
            Assert.Equal(1, src.CopyDirectories(At("copy"), "*", true));
            Assert.Equal(new[] { "a/b/z.txt", "a/y.txt" }, Files(At("copy")));

            Directory.CreateDirectory(At("moved"));
            Assert.Equal(1, src.MoveDirectories(At("moved"), "*", true));
            Assert.Equal(new[] { "a/b/z.txt", "a/y.txt" }, Files(At("moved")));

            // The count of 2 covers a and its nested folder b.
            Assert.Equal(2, At("moved").DeleteDirectories(null, "*", true));
            Assert.Empty(Directory.GetFileSystemEntries(At("moved")));
        }

        [Fact]
        public void DeleteDirectoryAndParent()
        {
            var src = Tree("src", TreeFiles);
            // Parent(2) goes up two levels, from src/a/b to src.
            Assert.Equal(src, At("src", "a", "b").Parent(2));
            Assert.True(src.DeleteDirectory(true));
            Assert.False(Directory.Exists(src));
        }
    }
}
