/*
 * Stores a list of strings in shared memory as a 32-bit byte count followed by the encoded text.
 * That text is one leading delimiter, then each string followed by the delimiter. Reading splits
 * on the delimiter and drops empty entries, so the leading delimiter and any empty strings
 * disappear on the way back.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ZenriDex.Core.SharedMemory
{
    public class SharedMemoryStringEnumerable : SharedMemoryBase<IEnumerable<string>>
    {
        private readonly Encoding _encoding;
        private readonly string _delimiter;

        public SharedMemoryStringEnumerable(string name, int size, Encoding encoding, string delimiter) : base(name,
            size)
        {
            _encoding = encoding;
            _delimiter = delimiter;
        }

        protected override IEnumerable<string> GetInternal(Stream stream)
        {
            using (var reader = new BinaryReader(stream))
            {
                var size = reader.ReadInt32();
                var buffer = reader.ReadBytes(size);

                // A stored string that contains the delimiter comes back as several entries.
                return _encoding.GetString(buffer).Split(new[] {_delimiter}, System.StringSplitOptions.RemoveEmptyEntries);
            }
        }

        protected override void SetInternal(Stream stream, IEnumerable<string> data)
        {
            using (var writer = new BinaryWriter(stream))
            {
                // Placeholder count, overwritten once the total length is known.
                writer.Write(0);

                var delimiterBytes = _encoding.GetBytes(_delimiter);
                writer.Write(delimiterBytes);
                // Example: with a UTF-8 delimiter "|" and values "a" and "bc", size = 1 + (1+1) +
                // (2+1) = 6, and the bytes after the count read "|a|bc|".
                var size = delimiterBytes.Length;

                foreach (var value in data)
                {
                    var valueBytes = _encoding.GetBytes(value);

                    writer.Write(valueBytes);
                    writer.Write(delimiterBytes);

                    size += valueBytes.Length + delimiterBytes.Length;
                }

                // Seeking back to offset 0 puts the real byte count over the placeholder.
                writer.Seek(0, SeekOrigin.Begin);
                writer.Write(size);
            }
        }
    }
}
