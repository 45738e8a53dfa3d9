/*
 * String extensions over System.IO.File and Directory that read, write, create, find, copy, move
 * and delete files. Reads give null instead of throwing when the file is missing. The bulk methods
 * list files with FindFiles, apply the single-file operation to each one, and return how many
 * operations reported success. An exception from any file stops the rest.
 */
using System;
using System.Linq;
using System.IO;

namespace Lantedex.Utils
{
    public static class FileExtensions
    {
        public static string @file { get; set; }
        public static string ReadText(this string @file)
        {
            return File.Exists(@file) ? File.ReadAllText(@file) : null;
        }
        public static string[] ReadLines(this string @file)
        {
            return File.Exists(@file) ? File.ReadAllLines(@file) : null;
        }
        public static void WriteText(this string text, string @file)
        {
            File.WriteAllText(@file, text);
        }
        public static void WriteLines(this string[] lines, string @file)
        {
            File.WriteAllLines(@file, lines);
        }

        public static bool HasExt(this string @file, string ext)
        {
            // The comparison is exact and case-sensitive, and ext needs its dot:
            // "a.xml".HasExt(".xml") is true, while "a.XML".HasExt(".xml") is false.
            return Path.GetExtension(@file).Equals(ext);
        }

        public static bool FileExists(this string path)
        {
            return File.Exists(path);
        }
        public static void CreateFile(this string path)
        {
            // File.Create opens a stream and truncates any existing file; closing it at once
            // releases the handle.
            File.Create(path).Close();
        }
        public static void CreateFile(this string path, string ext)
        {
            // For example, "data.txt" with ".xml" creates "data.xml".
            File.Create(Path.ChangeExtension(path, ext)).Close();
        }

        public static string[] FindFiles(this string path, string pattern, bool recursive = false)
        {
            return Directory.GetFiles(path, pattern, recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
        }
        public static string[] FindFiles(this string path, Func<string, bool> selector = null)
        {
            var files = Directory.GetFiles(path);
            return selector != null ? files.Where(selector).ToArray() : files;
        }

        public static bool CopyFile(this string src, string dst, bool overwrite = true)
        {
            File.Copy(src, dst, overwrite);
            // Overwrites by default; the result only tells whether dst exists afterward.
            return File.Exists(dst);
        }
        public static int CopyFiles(this string src, string dst, string pattern, bool recursive = false)
        {
            // Targets are dst plus the bare file name, so a recursive copy flattens subfolders
            // into dst, and files with the same name overwrite one another in listing order.
            return src.FindFiles(pattern, recursive).Select((file) => file.CopyFile(Path.Combine(dst, Path.GetFileName(file)))).Count(b => b);
        }
        public static int CopyFiles(this string src, string dst, Func<string, bool> selector = null)
        {
            return src.FindFiles(selector).Select((file) => file.CopyFile(Path.Combine(dst, Path.GetFileName(file)))).Count(b => b);
        }

        public static bool MoveFile(this string src, string dst)
        {
            File.Move(src, dst);
            return File.Exists(dst);
        }
        public static int MoveFiles(this string src, string dst, string pattern, bool recursive = false)
        {
            // File.Move throws if the target exists, which ends the batch partway.
            return src.FindFiles(pattern, recursive).Select((file) => file.MoveFile(Path.Combine(dst, Path.GetFileName(file)))).Count(b => b);
        }
        public static int MoveFiles(this string src, string dst, Func<string, bool> selector = null)
        {
            return src.FindFiles(selector).Select((file) => file.MoveFile(Path.Combine(dst, Path.GetFileName(file)))).Count(b => b);
        }

        public static bool DeleteFile(this string path)
        {
            File.Delete(path);
            // File.Delete does not throw for a missing file, so a missing path still counts as
            // deleted.
            return !File.Exists(path);
        }
        public static int DeleteFiles(this string path, string pattern, bool recursive = false)
        {
            return path.FindFiles(pattern, recursive).Select((file) => DeleteFile(file)).Count(b => b);
        }
        public static int DeleteFiles(this string path, Func<string, bool> selector = null)
        {
            return path.FindFiles(selector).Select((file) => DeleteFile(file)).Count(b => b);
        }
    }
}
