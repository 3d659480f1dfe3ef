namespace ZenriDex.Core.Communication
{
    using System;
    using System.IO;
    using System.IO.Pipes;
    using System.Threading;
    using System.Threading.Tasks;

    public static class PipeStreamExtensions
    {
        public static async Task<byte[]> ReadMessage(this PipeStream stream, CancellationToken ct)
        {
            // Mono's pipes run in byte mode only, which keeps no message boundaries, so each
            // message comes after its length in four bytes (see WriteMessage). Null when the other
            // end has closed the pipe.
            var length = await stream.ReadBytes(4, ct);
            if (length == null)
                return null;

            return await stream.ReadBytes(BitConverter.ToInt32(length, 0), ct);
        }

        public static async Task WriteMessage(this PipeStream stream, byte[] message, CancellationToken ct)
        {
            // Length and message go out in one write.
            var framed = new byte[message.Length + 4];
            BitConverter.GetBytes(message.Length).CopyTo(framed, 0);
            message.CopyTo(framed, 4);
            await stream.WriteAsync(framed, 0, framed.Length, ct);
        }

        private static async Task<byte[]> ReadBytes(this PipeStream stream, int count, CancellationToken ct)
        {
            // A message can come in several chunks, so reading goes on until all of it is there.
            var buffer = new byte[count];
            for (var read = 0; read < count;)
            {
                var bytesRead = await stream.ReadAsync(buffer, read, count - read, ct);
                if (bytesRead == 0)
                    return null;
                read += bytesRead;
            }

            return buffer;
        }
    }
}
