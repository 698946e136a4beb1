using System;
using System.IO;
using System.Net.Sockets;

namespace Mam.ServerClientShareLib.FileTransfer
{
    /// <summary>
    /// The client half of sending one source file to the file store server over TCP: the
    /// material id, the file name, the length and the bytes; the server answers an empty string
    /// once it has stored the whole file, else its error.
    /// </summary>
    public class FileTransferClient
    {
        string _address;
        volatile bool _cancelled;
        volatile TcpClient _client;

        /// <param name="address">"host:port" of the file store server.</param>
        public FileTransferClient(string address)
        {
            _address = address;
        }

        /// <summary>
        /// Reports the percent sent as it goes; throws OperationCanceledException once cancelled,
        /// and the server's or the socket's message when the file is not stored.
        /// </summary>
        public void Send(int matId, string sourceFile, Action<int> percent)
        {
            string[] hostPort = _address.Split(':');
            using (var file = File.OpenRead(sourceFile))
            using (var client = new TcpClient())
            {
                _client = client;
                try
                {
                    if (_cancelled)
                        throw new OperationCanceledException();
                    client.Connect(hostPort[0], int.Parse(hostPort[1]));
                    var stream = client.GetStream();
                    var writer = new BinaryWriter(stream);
                    writer.Write(matId);
                    writer.Write(Path.GetFileName(sourceFile));
                    writer.Write(file.Length);

                    var buffer = new byte[64 * 1024];
                    long sent = 0;
                    int count;
                    while ((count = file.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        stream.Write(buffer, 0, count);
                        sent += count;
                        percent((int)(sent * 100 / file.Length));
                    }

                    string error = new BinaryReader(stream).ReadString();
                    if (error.Length > 0)
                        throw new IOException(error);
                }
                catch (Exception) when (_cancelled)
                {
                    throw new OperationCanceledException();
                }
            }
        }

        /// <summary>
        /// Abandons the file in flight; may be called from any thread.
        /// </summary>
        public void Cancel()
        {
            _cancelled = true;
            var client = _client;
            if (client != null)
                client.Close();
        }
    }
}
