using System;
using System.IO;

namespace AlnoRio.Tests
{
    /// <summary>
    /// A folder of its own under the temp directory, deleted with its files on Dispose.
    /// </summary>
    sealed class TempFolder : IDisposable
    {
        internal readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "alnorio-" + Guid.NewGuid().ToString("N"));

        internal TempFolder()
        {
            Directory.CreateDirectory(Path);
        }

        internal string Write(string name, byte[] bytes)
        {
            string file = System.IO.Path.Combine(Path, name);
            File.WriteAllBytes(file, bytes);
            return file;
        }

        public void Dispose()
        {
            Directory.Delete(Path, true);
        }
    }
}
