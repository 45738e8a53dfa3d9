using System;
using System.IO;
using Lantedex.Utils;

// Lists the files under FOLDER and its subfolders that match the wildcard PATTERN, with their sizes.
class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.WriteLine("usage: example FOLDER PATTERN");
            return 1;
        }
        var files = Common.FindFiles(args[0], SearchOption.AllDirectories, false, args[1]);
        foreach (var file in files ?? new string[0])
            Console.WriteLine("{0}  {1} MB", file, Common.GetFileSizeInMB(file));
        return 0;
    }
}
