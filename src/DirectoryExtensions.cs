/*
 * String extensions that find, copy, move and delete folders through System.IO.Directory, and call
 * the FileExtensions helpers for the files inside them. The bulk methods list folders with
 * FindDirectories, run the single-folder operation on each one, and return how many reported
 * success. An exception from one folder stops the rest. Bulk targets are dst joined with each
 * source folder's own name.
 */
using System;
using System.Linq;
using System.IO;

namespace Lantedex.Utils
{
    public static class DirectoryExtensions
    {
        public static bool DirectoryExists(this string path)
        {
            return Directory.Exists(path);
        }
        public static void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        public static string[] FindDirectories(this string path, string pattern, bool recursive = false)
        {
            return Directory.GetDirectories(path, pattern, recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
        }
        public static string[] FindDirectories(this string path, Func<string, bool> selector = null)
        {
            var dirs = Directory.GetDirectories(path);
            // A null selector returns every top-level folder, unfiltered.
            return selector != null ? dirs.Where(selector).ToArray() : dirs;
        }

        public static bool CopyDirectory(this string src, string dst, bool recursive = false)
        {
            // Creates dst, and any missing parents, first so the file copy has a target; if dst
            // already exists it is kept, and files there with the same names are overwritten.
            Directory.CreateDirectory(dst);
            src.CopyFiles(dst);
            // Only when recursive: each top-level subfolder is copied into dst under its own name
            // and repeats this for its own children, so src/x/y ends up as dst/x/y.
            if (recursive)
                src.CopyDirectories(dst, "*", recursive);
            return Directory.Exists(dst);
        }
        public static int CopyDirectories(this string src, string dst, string pattern, bool recursive = false)
        {
            // Lists only the top-level folders that match pattern; recursive is handed to each
            // CopyDirectory, which decides whether deeper levels follow.
            return src.FindDirectories(pattern).Select((dir) => dir.CopyDirectory(Path.Combine(dst, Path.GetFileName(dir)), recursive)).Count(b => b);
        }
        public static int CopyDirectories(this string src, string dst, Func<string, bool> selector = null)
        {
            return src.FindDirectories(selector).Select((dir) => dir.CopyDirectory(Path.Combine(dst, Path.GetFileName(dir)), false)).Count(b => b);
        }

        /// <summary>
        /// Directory.Move relocates the whole tree, with or without recursive.
        /// </summary>
        public static bool MoveDirectory(this string src, string dst, bool recursive = false)
        {
            Directory.Move(src, dst);
            return Directory.Exists(dst);
        }
        public static int MoveDirectories(this string src, string dst, string pattern, bool recursive = false)
        {
            // Only top-level folders that match pattern are considered; recursive is not passed
            // on.
            return src.FindDirectories(pattern).Select((dir) => dir.MoveDirectory(Path.Combine(dst, Path.GetFileName(dir)), false)).Count(b => b);
        }
        public static int MoveDirectories(this string src, string dst, Func<string, bool> selector = null)
        {
            return src.FindDirectories(selector).Select((dir) => dir.MoveDirectory(Path.Combine(dst, Path.GetFileName(dir)), false)).Count(b => b);
        }

        public static bool DeleteDirectory(this string path, bool recursive = false)
        {
            // Removes the files first, in subfolders too when recursive, before removing the
            // folder; with recursive false, Directory.Delete still needs the folder to have no
            // subfolders.
            path.DeleteFiles("*", recursive);
            Directory.Delete(path, recursive);
            return !Directory.Exists(path);
        }
        /// <summary>
        /// dst is never used; only folders under src are deleted, the deepest first.
        /// </summary>
        public static int DeleteDirectories(this string src, string dst, string pattern, bool recursive = false)
        {
            return src.FindDirectories(pattern, recursive).Reverse().Select((dir) => DirectoryExtensions.DeleteDirectory(dir, recursive)).Count(b => b);
        }
        public static int DeleteDirectories(this string src, string dst, Func<string, bool> selector = null)
        {
            return src.FindDirectories(selector).Select((dir) => DirectoryExtensions.DeleteDirectory(dir)).Count(b => b);
        }

        public static string Parent(this string directory, int number = 1)
        {
            // Each step needs the current folder to exist; for example "C:\a\b\c".Parent(2) gives
            // "C:\a". A number of zero or less returns the input unchanged, without any check.
            for (int i = 0; i < number; i++)
            {
                if (Directory.Exists(directory))
                    directory = Directory.GetParent(directory).FullName;
                else
                    throw new DirectoryNotFoundException("directory:" + directory);
            }
            return directory;
        }
    }
}
