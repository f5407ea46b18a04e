// Replaces the file node of the outside NBT editor: an NBT file (raw, or gzip-compressed as the
// game's .dat files are) shown as its root compound, and written back the way it was read.
using System;
using System.IO;
using System.IO.Compression;
using Substrate.Nbt;

namespace NBTExplorer.Model
{
    public class NbtFileDataNode : TagCompoundDataNode
    {
        private readonly string _path;
        private readonly NbtTree _tree;
        private readonly bool _gzip;

        private NbtFileDataNode(string path, NbtTree tree, bool gzip)
            : base(Path.GetFileName(path), tree.Root)
        {
            _path = path;
            _tree = tree;
            _gzip = gzip;
        }

        /// <summary>
        /// Reads the file; null when it cannot be read or holds no NBT data.
        /// </summary>
        public static NbtFileDataNode TryCreate(string path)
        {
            try
            {
                byte[] data = File.ReadAllBytes(path);
                bool gzip = data.Length > 1 && data[0] == 0x1F && data[1] == 0x8B;
                Stream s = new MemoryStream(data);
                if (gzip)
                {
                    s = new GZipStream(s, CompressionMode.Decompress);
                }
                using (s)
                {
                    return new NbtFileDataNode(path, new NbtTree(s), gzip);
                }
            }
            catch (Exception e) when (e is IOException || e is InvalidDataException || e is UnauthorizedAccessException)
            {
                return null;
            }
        }

        public override string NodeDisplay
        {
            get { return NodeName; }
        }

        public void Save()
        {
            using (Stream file = File.Create(_path))
            using (Stream s = _gzip ? new GZipStream(file, CompressionMode.Compress) : file)
            {
                _tree.WriteTo(s);
            }
            IsDataModified = false;
        }
    }
}
