// Stand-in for the MAM server (not available here), run in-process: its material manager answers
// from a tab-separated materials file, and its file store server listens on the
// FileStoreServerAddress, writes each received file into the store folder and only then sets
// that material to Stored, writing the state back to the materials file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Mam.Entity;
using Mam.EntityTransfer.Search;

namespace Mam.Server
{
    public class LocalServer : IServerHandle, IMaterialManager, IDisposable
    {
        string _materialsFile;
        string _storeFolder;
        List<Material> _materials;
        TcpListener _listener;

        /// <summary>
        /// The materials file has a material a line: Id, ParentMatId, Name, Type, State,
        /// SourceFile, separated by tabs. The size is read from the source file.
        /// </summary>
        public LocalServer(string materialsFile, string fileStoreServerAddress, string storeFolder)
        {
            _materialsFile = materialsFile;
            _storeFolder = storeFolder;
            FileStoreServerAddress = fileStoreServerAddress;
            _materials = File.ReadAllLines(materialsFile).Where(line => line.Trim().Length > 0).Select(Parse).ToList();

            Directory.CreateDirectory(storeFolder);
            string[] hostPort = fileStoreServerAddress.Split(':');
            _listener = new TcpListener(IPAddress.Parse(hostPort[0]), int.Parse(hostPort[1]));
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public IMaterialManager MaterialManager
        {
            get { return this; }
        }

        public string FileStoreServerAddress { get; private set; }

        public Material GetMaterial(int id)
        {
            return Find(m => m.Id == id).FirstOrDefault();
        }

        public List<Material> GetMaterialAttachmentList(int id)
        {
            return Find(m => m.ParentMatId == id);
        }

        public ICollection<Material> SearchMaterials(SearchConditionGroup group)
        {
            return Find(m => m.ParentMatId == 0
                && m.Name.IndexOf(group.Name ?? "", StringComparison.OrdinalIgnoreCase) >= 0
                && (group.States.Count == 0 || group.States.Contains(m.State)));
        }

        public void Dispose()
        {
            _listener.Stop();
        }

        /// <summary>
        /// Copies, as the client gets them over the wire.
        /// </summary>
        List<Material> Find(Func<Material, bool> match)
        {
            lock (_materials)
            {
                return _materials.Where(match).Select(m => new Material
                {
                    Id = m.Id,
                    ParentMatId = m.ParentMatId,
                    Name = m.Name,
                    Type = m.Type,
                    State = m.State,
                    SourceFile = m.SourceFile,
                    Size = m.Size,
                }).ToList();
            }
        }

        static Material Parse(string line)
        {
            string[] cols = line.Split('\t');
            return new Material
            {
                Id = int.Parse(cols[0]),
                ParentMatId = int.Parse(cols[1]),
                Name = cols[2],
                Type = (MaterialType)Enum.Parse(typeof(MaterialType), cols[3]),
                State = (MaterialState)Enum.Parse(typeof(MaterialState), cols[4]),
                SourceFile = cols[5],
                Size = File.Exists(cols[5]) ? new FileInfo(cols[5]).Length : 0,
            };
        }

        static string Format(Material m)
        {
            return string.Join("\t", m.Id, m.ParentMatId, m.Name, m.Type, m.State, m.SourceFile);
        }

        void Listen()
        {
            try
            {
                while (true)
                {
                    TcpClient client = _listener.AcceptTcpClient();
                    ThreadPool.QueueUserWorkItem(state => Receive(client));
                }
            }
            catch (SocketException)
            {
                // Stopped.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// The file is written under a temporary name and renamed once all of it has come; a
        /// sender that goes away, or a file that cannot be stored, leaves nothing behind.
        /// </summary>
        void Receive(TcpClient client)
        {
            using (client)
            {
                var stream = client.GetStream();
                var reader = new BinaryReader(stream);
                string part = null;
                try
                {
                    int matId = reader.ReadInt32();
                    string path = Path.Combine(_storeFolder, Path.GetFileName(reader.ReadString()));
                    long left = reader.ReadInt64();
                    part = path + ".part";
                    using (var file = File.Create(part))
                    {
                        var buffer = new byte[64 * 1024];
                        while (left > 0)
                        {
                            int count = stream.Read(buffer, 0, (int)Math.Min(buffer.Length, left));
                            if (count == 0)
                                throw new EndOfStreamException();
                            file.Write(buffer, 0, count);
                            left -= count;
                        }
                    }
                    new BinaryWriter(stream).Write(Store(matId, part, path));
                }
                catch (Exception e)
                {
                    if (part != null)
                        File.Delete(part);
                    try
                    {
                        new BinaryWriter(stream).Write(e.Message);
                    }
                    catch (IOException)
                    {
                        // The sender has gone.
                    }
                }
            }
        }

        string Store(int matId, string part, string path)
        {
            lock (_materials)
            {
                Material mat = _materials.FirstOrDefault(m => m.Id == matId);
                if (mat == null)
                {
                    File.Delete(part);
                    return "No material has the id " + matId + ".";
                }
                File.Delete(path);
                File.Move(part, path);
                mat.State = MaterialState.Stored;
                File.WriteAllLines(_materialsFile, _materials.Select(Format));
                return "";
            }
        }
    }
}
