// Stand-in for ComponentOne C1.C1Zip (C1ZipFile, C1ZipEntryCollection, C1ZipEntry, CompressionLevelEnum),
// written from its callers (010 PrintNodeStorageAgent: pack a folder into a message file, unpack it again).
// The archive work is handed on to System.IO.Compression: the files are real zip archives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace C1.C1Zip
{
    public enum CompressionLevelEnum
    {
        DefaultCompression = 6
    }

    /// <summary>A zip file opened with Open or created with Create; Close writes it.</summary>
    public class C1ZipFile
    {
        private ZipArchive _archive;
        private C1ZipEntryCollection _entries;

        public C1ZipFile()
        {
            CompressionLevel = CompressionLevelEnum.DefaultCompression;
        }

        public CompressionLevelEnum CompressionLevel { get; set; }

        /// <summary>Size up to which entries are compressed in memory; the archive streams keep this to the framework.</summary>
        public int MemoryThreshold { get; set; }

        /// <summary>Temporary file name used for large entries; kept for the caller's messages.</summary>
        public string TempFileName { get; set; }

        /// <summary>Entry names are read and written as UTF-8 when set.</summary>
        public bool UseUtf8Encoding { get; set; }

        public C1ZipEntryCollection Entries
        {
            get
            {
                if (_entries == null)
                    throw new InvalidOperationException("No zip file is open.");
                return _entries;
            }
        }

        /// <summary>Creates a new, empty zip file (an existing file is replaced).</summary>
        public void Create(string fileName)
        {
            Close();
            FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
            _archive = new ZipArchive(fs, ZipArchiveMode.Create, false, EntryEncoding());
            _entries = new C1ZipEntryCollection(this);
        }

        /// <summary>Opens an existing zip file.</summary>
        public void Open(string fileName)
        {
            Close();
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            try
            {
                _archive = new ZipArchive(fs, ZipArchiveMode.Read, false, EntryEncoding());
            }
            catch
            {
                fs.Dispose();
                throw;
            }
            _entries = new C1ZipEntryCollection(this);
        }

        /// <summary>Writes and closes the zip file; does nothing when none is open.</summary>
        public void Close()
        {
            if (_archive != null)
            {
                ZipArchive archive = _archive;
                _archive = null;
                _entries = null;
                archive.Dispose();
            }
        }

        internal ZipArchive Archive
        {
            get { return _archive; }
        }

        private Encoding EntryEncoding()
        {
            // Without UseUtf8Encoding the framework's own choice applies (names marked as UTF-8 when they need it).
            return UseUtf8Encoding ? Encoding.UTF8 : null;
        }
    }

    /// <summary>The entries of an open zip file.</summary>
    public class C1ZipEntryCollection : IEnumerable
    {
        private readonly C1ZipFile _owner;

        internal C1ZipEntryCollection(C1ZipFile owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Adds the files of a folder that match the mask, with names relative to the folder
        /// (sub folders too when includeSubfolders is set).
        /// </summary>
        public void AddFolder(string path, string searchPattern, bool includeSubfolders)
        {
            string root = Path.GetFullPath(path);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;
            SearchOption option = includeSubfolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
            foreach (string file in Directory.GetFiles(root, searchPattern, option))
            {
                string name = file.Substring(root.Length).Replace(Path.DirectorySeparatorChar, '/');
                _owner.Archive.CreateEntryFromFile(file, name, System.IO.Compression.CompressionLevel.Optimal);
            }
        }

        public IEnumerator GetEnumerator()
        {
            List<C1ZipEntry> list = new List<C1ZipEntry>();
            foreach (ZipArchiveEntry entry in _owner.Archive.Entries)
                list.Add(new C1ZipEntry(entry));
            return list.GetEnumerator();
        }
    }

    /// <summary>One entry of a zip file.</summary>
    public class C1ZipEntry
    {
        private readonly ZipArchiveEntry _entry;

        internal C1ZipEntry(ZipArchiveEntry entry)
        {
            _entry = entry;
        }

        public string FileName
        {
            get { return _entry.FullName; }
        }

        /// <summary>Writes the entry's content to a file (an existing file is replaced).</summary>
        public void Extract(string destFileName)
        {
            _entry.ExtractToFile(destFileName, true);
        }
    }
}
