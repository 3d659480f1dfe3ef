namespace ZenriDex.Core.Communication
{
    using System.IO;
    using System.IO.Pipes;
    using System.Threading;
    using System.Threading.Tasks;

    public static class PipeStreamExtensions
    {
        public static async Task<byte[]> ReadMessage(this PipeStream stream, CancellationToken ct)
        {
            // A pipe message can be longer than the buffer, so the chunks are joined until the
            // message is complete.
            var buffer = new byte[8192];
            using (var ms = new MemoryStream())
            {
                do
                {
                    var bytesRead = await stream.ReadAsync(buffer, 0, buffer.Length, ct);
                    // Only the bytes actually read are copied, so a short final chunk adds no
                    // trailing zeros.
                    await ms.WriteAsync(buffer, 0, bytesRead, ct);
                }
                while (!stream.IsMessageComplete);

                return ms.ToArray();
            }
        }
    }
}
