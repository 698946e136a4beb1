/*
 * Builds one fixture per instance: a fresh temporary folder holding source files of given sizes
 * and a materials file, a LocalServer on a free loopback port over that file, and the example
 * ShellForm shown over the server or over a handle made from it. Tests drive the upload panel
 * through Search, Select and Run, each of which pumps messages with Application.DoEvents so UI
 * handlers have run before the next assertion, and they wait for work on other threads with Until.
 * Dispose closes the form if the test has not, stops the server and deletes the whole folder,
 * store included.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using Example;
using Mam.Server;
using MamClient2.Infrastructure.Interface;
using MamClient2.UploadPart;
using Microsoft.Practices.CompositeUI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The example shell with the server stand-in over a materials file of its own, shown under
    /// Xvfb. The source file of a material is its name with ".dat" in the folder; files names
    /// it gives sizes for.
    /// </summary>
    sealed class Shell : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "upload-test-" + Guid.NewGuid());
        public readonly LocalServer Server;
        public readonly ShellForm Form;

        public Shell(string materials, Dictionary<string, int> files, Func<LocalServer, IServerHandle> handle = null)
        {
            Directory.CreateDirectory(Folder);
            foreach (var file in files)
                File.WriteAllBytes(Source(file.Key), Enumerable.Range(0, file.Value).Select(i => (byte)(i * 7)).ToArray());
            // "{dir}news.dat" becomes the folder path followed by "news.dat", the same path that
            // Source("news") gives.
            File.WriteAllText(Path.Combine(Folder, "materials.txt"), materials.Replace("{dir}", Folder + "/"));
            Server = new LocalServer(Path.Combine(Folder, "materials.txt"), "127.0.0.1:" + FreePort(), Path.Combine(Folder, "store"));
            // handle lets a test give the form another IServerHandle built from the server, such
            // as one with a different file store address.
            Form = new ShellForm(handle == null ? Server : handle(Server));
            Form.Show();
            Application.DoEvents();
        }

        public WorkItem WorkItem
        {
            get { return Form.RootWorkItem; }
        }

        public UploadView View
        {
            get { return (UploadView)WorkItem.SmartParts[PartNames.UploadMats]; }
        }

        public TreeList Tree
        {
            get { return All<TreeList>(View).Single(); }
        }

        public List<UploadRow> Rows
        {
            get { return View.ItemBindSource.List.Cast<UploadRow>().ToList(); }
        }

        public UploadRow Row(int matId)
        {
            return Rows.SingleOrDefault(r => r.MatId == matId);
        }

        public string Source(string name)
        {
            return Path.Combine(Folder, name + ".dat");
        }

        /// <summary>Types the text into the condition panel and presses its button.</summary>
        public void Search(string text)
        {
            Control part = ((Control)WorkItem.Workspaces["ConditionPartWorkspace"]).Controls[0];
            All<TextBox>(part).Single().Text = text;
            All<Button>(part).Single().PerformClick();
            Application.DoEvents();
        }

        public void Select(params int[] matIds)
        {
            foreach (var node in Nodes(Tree.Nodes))
                node.Selected = matIds.Contains(Rows[node.Id].MatId);
            Application.DoEvents();
        }

        public void Run(string command)
        {
            WorkItem.Commands[command].Execute();
            Application.DoEvents();
        }

        public static void Until(Func<bool> done, int seconds = 20)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            // Messages are pumped between checks so that work posted to the UI thread meanwhile
            // can run and change what done sees.
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static IEnumerable<T> All<T>(Control control)
        {
            foreach (Control child in control.Controls)
            {
                // The walk is depth-first, so a control comes before its own descendants. The cast
                // goes through object because T has no constraint.
                if (child is T)
                    yield return (T)(object)child;
                foreach (var inner in All<T>(child))
                    yield return inner;
            }
        }

        static IEnumerable<DevExpress.XtraTreeList.Nodes.TreeListNode> Nodes(DevExpress.XtraTreeList.Nodes.TreeListNodes nodes)
        {
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in nodes)
            {
                yield return node;
                foreach (var child in Nodes(node.Nodes))
                    yield return child;
            }
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            // A test may already have closed the form, which disposes it. The folder is deleted
            // only after the server's listener has stopped.
            if (!Form.IsDisposed)
                Form.Close();
            Server.Dispose();
            Directory.Delete(Folder, true);
        }
    }
}
