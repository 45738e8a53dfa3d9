using System;
using System.IO;
using System.Linq;

namespace Lantedex.Utils.Tests
{
    // A fresh temporary folder for each test, removed after it.
    public abstract class TempFolder : IDisposable
    {
        protected readonly string Root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

        protected string At(params string[] parts)
        {
            return Path.Combine(new[] { Root }.Concat(parts).ToArray());
        }

        // Writes each relative file with its own name as content and gives the folder.
        protected string Tree(string folder, params string[] files)
        {
            foreach (var file in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(At(folder, file)));
                File.WriteAllText(At(folder, file), file);
            }
            return At(folder);
        }

        // The files under folder, relative and with forward slashes, sorted.
        protected string[] Files(string folder)
        {
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
                .Select(f => f.Substring(folder.Length + 1).Replace('\\', '/')).OrderBy(f => f).ToArray();
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }
    }
}
