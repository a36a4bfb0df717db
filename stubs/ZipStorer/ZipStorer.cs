// Stand-in for ZipStorer, the outside single-file zip class that the code generator's
// ArchiveGenerator uses (not served by a package registry). It hands the work on to
// System.IO.Compression. Compiled into LORDEZO.CodeGenerator.
using System;
using System.IO;
using System.IO.Compression;

namespace Velrazo.Core.Data.Compression
{
    /// <summary>
    /// A zip file written entry by entry.
    /// </summary>
    internal class ZipStorer : IDisposable
    {
        public enum Compression : ushort { Store = 0, Deflate = 8 }

        private ZipArchive _zip;

        /// <summary>
        /// Creates (or replaces) the zip file. The archive comment is not written.
        /// </summary>
        public static ZipStorer Create(string filename, string comment)
        {
            ZipStorer zs = new ZipStorer();
            zs._zip = new ZipArchive(new FileStream(filename, FileMode.Create, FileAccess.ReadWrite), ZipArchiveMode.Create);
            return zs;
        }

        /// <summary>
        /// Adds the file at pathname as the entry filenameInZip; the entry comment is not written.
        /// </summary>
        public void AddFile(Compression method, string pathname, string filenameInZip, string comment)
        {
            CompressionLevel level = method == Compression.Store ? CompressionLevel.NoCompression : CompressionLevel.Optimal;
            _zip.CreateEntryFromFile(pathname, filenameInZip, level);
        }

        public void Close()
        {
            if (_zip != null)
                _zip.Dispose();
            _zip = null;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
