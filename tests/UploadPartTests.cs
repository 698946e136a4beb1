/*
 * Exercises the upload panel end to end. Each test opens its own Shell over the seven materials in
 * Materials, drives the panel through its commands, menus and tree selection, and checks the
 * binding source's rows, command statuses, stored files and server states. Spy, added to the work
 * item, records what the panel publishes, while other tests fire topics themselves to act as
 * another part of the program. Uploads run off the test thread, so those tests wait with
 * Shell.Until. One test points the file store at a listener that never reads to keep a file in
 * flight, and the timer test calls the private tick handler through reflection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Mam.Entity;
using Mam.Server;
using MamClient2;
using MamClient2.ConditionPart;
using MamClient2.UploadPart;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Xunit;

namespace Tests
{
    /// <summary>Records what the upload part publishes.</summary>
    public class Spy
    {
        public List<Material> Selected = new List<Material>();
        public List<Material> Changed = new List<Material>();
        public ICollection<Material> Gotten;

        /// <summary>
        /// ThreadOption.Publisher runs each handler on the thread that fires the topic. The
        /// handlers only record, so a test reads exactly what was published.
        /// </summary>
        [EventSubscription("MaterialSelected", ThreadOption.Publisher)]
        public void OnSelected(object sender, MamEventArgs<Material> e)
        {
            Selected.Add(e.Data);
        }

        [EventSubscription("MaterialChanged", ThreadOption.Publisher)]
        public void OnChanged(object sender, MamEventArgs<Material> e)
        {
            Changed.Add(e.Data);
        }

        [EventSubscription("GottenMaterials", ThreadOption.Publisher)]
        public void OnGotten(object sender, MamEventArgs<ICollection<Material>> e)
        {
            Gotten = e.Data;
        }
    }

    public class UploadPartTests
    {
        /// <summary>
        /// Columns are id, parent id, name, type, state and source file, in the order LocalServer
        /// parses them. Materials 2 and 3 are attachments of 1, and Shell replaces {dir} with its
        /// folder.
        /// </summary>
        const string Materials =
            "1\t0\tnews\tVideo\tPrepared\t{dir}news.dat\n" +
            "2\t1\tnews-cover\tPicture\tPrepared\t{dir}news-cover.dat\n" +
            "3\t1\tnews-script\tDocument\tStored\t{dir}news-script.dat\n" +
            "4\t0\tphoto\tPicture\tPrepared\t{dir}photo.dat\n" +
            "5\t0\told\tAudio\tDeleted\t{dir}old.dat\n" +
            "6\t0\tarchived\tAudio\tStored\t{dir}archived.dat\n" +
            "7\t0\tlost\tDocument\tPrepared\t{dir}lost.dat\n";

        static Shell Open(int photoSize = 5000, Func<LocalServer, IServerHandle> handle = null)
        {
            // No file is written for "lost", so material 7 has a missing source. photoSize sets
            // the photo's length, and the stalled-upload test passes 40,000,000.
            var files = new Dictionary<string, int> { { "news", 100000 }, { "news-cover", 3000 }, { "news-script", 10 }, { "photo", photoSize }, { "old", 1 }, { "archived", 1 } };
            return new Shell(Materials, files, handle);
        }

        static CommandStatus Status(Shell shell, string command)
        {
            return shell.WorkItem.Commands[command].Status;
        }

        [Fact]
        public void PanelOpensWithColumnsButtonsMenuAndConditionPanel()
        {
            using (var shell = Open())
            {
                var headers = ((ListView)shell.Tree).Columns.Cast<ColumnHeader>().Select(c => c.Text);
                // There are nine headers from the visible TreeList columns in VisibleIndex order,
                // and the third has an empty caption.
                Assert.Equal(new[] { "名称", "编号", "", "上载状态", "进度", "源文件", "大小", "素材状态", "错误信息" }, headers);
                var buttons = Shell.All<SimpleButton>(shell.View).Select(b => b.Text).ToList();
                Assert.Contains("启动", buttons);
                Assert.Contains("定时", buttons);
                Assert.Contains("停止", buttons);
                Assert.Equal(new[] { "放入上载队列", "移出上载队列" }, shell.Tree.ContextMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.IsType<LayoutView>(((Control)shell.WorkItem.Workspaces["ConditionPartWorkspace"]).Controls[0]);
                // There are five images. The search test shows that a Video main row uses
                // (int)MaterialType.Video and an attachment uses index 4.
                Assert.Equal(5, shell.Tree.SelectImageList.Images.Count);
            }
        }

        [Fact]
        public void StationActivatedAddsUploadMenuAndButtonsThatRunTheCommands()
        {
            using (var shell = Open())
            {
                var menu = (ToolStripMenuItem)shell.Form.MainMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "上载");
                var items = menu.DropDownItems.Cast<ToolStripItem>().ToList();
                Assert.Equal(new[] { "开始上载", "停止上载", "放入上载队列", "移出上载队列" }, items.Select(i => i.Text));
                // Before any upload, the first item is enabled and the second is disabled.
                Assert.True(items[0].Enabled);
                Assert.False(items[1].Enabled);
                Assert.Equal(4, Shell.All<ToolStrip>(shell.Form).Single(s => !(s is MenuStrip)).Items.OfType<ToolStripButton>().Count());

                shell.Search("");
                shell.Select(4);
                items[2].PerformClick();
                Assert.Equal(UploadState.Ready, shell.Row(4).UploadState);
            }
        }

        [Fact]
        public void SearchListsPreparedMaterialsWithAttachmentsUnderTheirMainOne()
        {
            using (var shell = Open())
            {
                var spy = shell.WorkItem.Items.AddNew<Spy>();
                shell.Search("");

                // The search was narrowed to prepared and deleted materials.
                Assert.Equal(new[] { 1, 4, 5, 7 }, spy.Gotten.Select(m => m.Id).OrderBy(id => id));
                // The rows are 1, 2, 4 and 7. Material 5 is Deleted and gets no row. Material 2
                // comes in as a Prepared attachment of 1, and 3, a Stored attachment, does not.
                Assert.Equal(new[] { 1, 2, 4, 7 }, shell.Rows.Select(r => r.MatId).OrderBy(id => id));
                // A node's Id indexes Rows, so this finds the root node of material 1, whose one
                // child is material 2.
                var news = shell.Tree.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Single(n => shell.Rows[n.Id].MatId == 1);
                Assert.Equal(2, shell.Rows[news.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Single().Id].MatId);
                Assert.Equal((int)MaterialType.Video, news.ImageIndex);
                Assert.Equal(4, news.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Single().ImageIndex);

                shell.Select(4);
                shell.Run("PutInUploadQueue");
                // "o" matches photo, old and lost among the main materials returned. Old is
                // Deleted, so rows 4 and 7 remain, and 4 keeps the Ready state it had before the
                // new search.
                shell.Search("o");
                Assert.Equal(new[] { 4, 7 }, shell.Rows.Select(r => r.MatId).OrderBy(id => id));
                Assert.Equal(UploadState.Ready, shell.Row(4).UploadState);
            }
        }

        [Fact]
        public void ContextMenuPutsSelectedRowsIntoTheQueue()
        {
            using (var shell = Open())
            {
                shell.Search("");
                shell.Select(1, 4);
                // Only the two selected rows change, so attachment 2 stays out of the queue even
                // though its main row 1 is queued.
                shell.Tree.ContextMenuStrip.Items[0].PerformClick();
                Application.DoEvents();

                Assert.Equal(UploadState.Ready, shell.Row(1).UploadState);
                Assert.Equal("就绪", shell.Row(4).UploadStateName);
                Assert.Equal(UploadState.NotInQueue, shell.Row(2).UploadState);
            }
        }

        [Fact]
        public void ReadyTitleFollowsTheTraditionalUICulture()
        {
            var culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-TW");
                // Under zh-TW, the Ready title is the traditional form of the simplified title
                // checked in the test above.
                Assert.Equal("就緒", Mam.EnumTitleAttribute.GetTitle(UploadState.Ready));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void RemovingAMainRowTakesItsAttachments()
        {
            using (var shell = Open())
            {
                shell.Search("");
                shell.Select(1, 2);
                shell.Run("PutInUploadQueue");
                shell.Select(1);
                // Only 1 is selected, yet its queued attachment 2 leaves with it. Removed rows
                // drop out of the list, so 4 and 7 are left.
                shell.Run("RemoveFromUploadQueue");

                Assert.Equal(new[] { 4, 7 }, shell.Rows.Select(r => r.MatId).OrderBy(id => id));
            }
        }

        [Fact]
        public void UploadSendsAttachmentsFirstAndDoneRowsLeaveTheList()
        {
            using (var shell = Open())
            {
                var spy = shell.WorkItem.Items.AddNew<Spy>();
                shell.Search("");
                shell.Select(1, 2, 4);
                shell.Run("PutInUploadQueue");
                shell.Run("BeginUpload");
                // Rows 1, 2 and 4 leave the list as their uploads finish, leaving only 7, which
                // was never queued.
                Shell.Until(() => shell.Rows.Count == 1);

                Assert.Equal(7, shell.Rows[0].MatId);
                // Attachment 2 goes before its main material 1, and then 4 follows. Each published
                // material is already Stored.
                Assert.Equal(new[] { 2, 1, 4 }, spy.Changed.Select(m => m.Id));
                Assert.All(spy.Changed, m => Assert.Equal(MaterialState.Stored, m.State));
                foreach (var name in new[] { "news", "news-cover", "photo" })
                    Assert.Equal(File.ReadAllBytes(shell.Source(name)), File.ReadAllBytes(Path.Combine(shell.Folder, "store", name + ".dat")));
                Shell.Until(() => Status(shell, "BeginUpload") == CommandStatus.Enabled);
                // After the run ends, a new search lists only 7, because 1, 2 and 4 are now Stored
                // on the server.
                shell.Search("");
                Assert.Equal(new[] { 7 }, shell.Rows.Select(r => r.MatId));
            }
        }

        [Fact]
        public void AFailedFileShowsErrorAndTheNextOneStillUploads()
        {
            using (var shell = Open())
            {
                shell.Search("");
                shell.Select(4, 1);
                shell.Run("PutInUploadQueue");
                // The photo's file is deleted after queueing, so its upload fails while 1 in the
                // same run is still stored. Select sets each node, so the order of the ids does
                // not matter.
                File.Delete(shell.Source("photo"));
                shell.Run("BeginUpload");
                Shell.Until(() => shell.Row(1) == null && shell.Row(4).UploadState == UploadState.Error);

                // The row's error message names the missing file, and the server shows 1 as
                // Stored.
                Assert.Contains("photo.dat", shell.Row(4).ErrMsg);
                Assert.Equal(MaterialState.Stored, shell.Server.GetMaterial(1).State);
            }
        }

        [Fact]
        public void StopAndShellClosingAbandonTheFileInFlight()
        {
            // A file store that takes the connection and reads nothing, so the upload hangs.
            var stall = new TcpListener(IPAddress.Loopback, 0);
            stall.Start();
            var address = "127.0.0.1:" + ((IPEndPoint)stall.LocalEndpoint).Port;
            // The listener accepts one connection and discards it unread. With a 40,000,000-byte
            // photo, the sender blocks once the socket buffers fill, so the row stays Uploading.
            stall.BeginAcceptTcpClient(r => stall.EndAcceptTcpClient(r), null);
            // Handle keeps the real server as material manager but sends files to the stalled
            // listener.
            using (var shell = Open(40000000, server => new Handle { MaterialManager = server, FileStoreServerAddress = address }))
            {
                shell.Search("photo");
                shell.Select(4);
                shell.Run("PutInUploadQueue");
                shell.Run("BeginUpload");
                Shell.Until(() => shell.Row(4).UploadState == UploadState.Uploading);
                Assert.Equal(CommandStatus.Disabled, Status(shell, "BeginUpload"));
                Assert.Equal(CommandStatus.Enabled, Status(shell, "CancelUpload"));
                shell.Select(4);
                shell.Run("RemoveFromUploadQueue");
                // Removing the row that is being uploaded leaves it in the list.
                Assert.NotNull(shell.Row(4));

                shell.Run("CancelUpload");
                // Cancel returns the row to Ready at once. BeginUpload is enabled again only once
                // the upload has wound down, hence the wait.
                Assert.Equal(UploadState.Ready, shell.Row(4).UploadState);
                Shell.Until(() => Status(shell, "BeginUpload") == CommandStatus.Enabled);
                Assert.Equal(CommandStatus.Disabled, Status(shell, "CancelUpload"));

                // The first accept took its one connection, so another accept is started for the
                // second upload.
                stall.BeginAcceptTcpClient(r => stall.EndAcceptTcpClient(r), null);
                shell.Run("BeginUpload");
                var row = shell.Row(4);
                Shell.Until(() => row.UploadState == UploadState.Uploading);
                // Closing the form also abandons the file in flight, and the row, kept from before
                // the close, is Ready again straight after.
                shell.Form.Close();
                Assert.Equal(UploadState.Ready, row.UploadState);
            }
            stall.Stop();
        }

        class Handle : IServerHandle
        {
            public IMaterialManager MaterialManager { get; set; }
            public string FileStoreServerAddress { get; set; }
        }

        [Fact]
        public void TimerDialogSavesTheScheduleAndTheTickStartsTheUploadOnce()
        {
            using (var shell = Open())
            {
                shell.Search("photo");
                shell.Select(4);
                shell.Run("PutInUploadQueue");
                // The delegate runs at the next message pump, by which time BeginUploadInTimer has
                // opened the dialog. It ticks the one check box, sets a time a minute ahead and
                // accepts.
                shell.Form.BeginInvoke(new MethodInvoker(() =>
                {
                    var dialog = Application.OpenForms.OfType<TimerSettingForm>().Single();
                    Shell.All<CheckBox>(dialog).Single().Checked = true;
                    Shell.All<DateTimePicker>(dialog).Single().Value = DateTime.Now.AddMinutes(1);
                    ((Button)dialog.AcceptButton).PerformClick();
                }));
                shell.Run("BeginUploadInTimer");
                Assert.Equal(true, shell.WorkItem.State["DownloadEnableTimer1"]);

                // The tick handler is private, so reflection calls it directly instead of waiting
                // for the timer. A tick before the set time leaves the row Ready.
                var tick = typeof(UploadView).GetMethod("timer1_Tick", BindingFlags.Instance | BindingFlags.NonPublic);
                tick.Invoke(shell.View, new object[] { null, EventArgs.Empty });
                Assert.Equal(UploadState.Ready, shell.Row(4).UploadState);

                // Moving the time one second into the past makes the next tick switch the schedule
                // off and start the upload, after which the row leaves the list.
                shell.WorkItem.State["DownloadActTime1"] = DateTime.Now.AddSeconds(-1);
                tick.Invoke(shell.View, new object[] { null, EventArgs.Empty });
                Assert.Equal(false, shell.WorkItem.State["DownloadEnableTimer1"]);
                Shell.Until(() => shell.Row(4) == null);
            }
        }

        [Fact]
        public void SelectionSetsTheQueueCommandsAndPublishesTheMaterial()
        {
            using (var shell = Open())
            {
                var spy = shell.WorkItem.Items.AddNew<Spy>();
                shell.Search("");
                shell.Select(4);
                // A selected row outside the queue can only be put in, and selecting it publishes
                // its material.
                Assert.Equal(CommandStatus.Enabled, Status(shell, "PutInUploadQueue"));
                Assert.Equal(CommandStatus.Disabled, Status(shell, "RemoveFromUploadQueue"));
                Assert.Equal(4, spy.Selected.Last().Id);

                shell.Run("PutInUploadQueue");
                shell.Select(4);
                Assert.Equal(CommandStatus.Disabled, Status(shell, "PutInUploadQueue"));
                Assert.Equal(CommandStatus.Enabled, Status(shell, "RemoveFromUploadQueue"));
            }
        }

        [Fact]
        public void MaterialEventsFromOtherPartsAddAndDropRows()
        {
            using (var shell = Open())
            {
                var other = new object();
                // Material 4 is Prepared and is added as a Ready row, while 6 is Stored and adds
                // none.
                shell.WorkItem.EventTopics["WatchMaterialStatus"].Fire(other, new MamEventArgs<Material>(shell.Server.GetMaterial(4)));
                Assert.Equal(UploadState.Ready, shell.Row(4).UploadState);
                shell.WorkItem.EventTopics["WatchMaterialStatus"].Fire(other, new MamEventArgs<Material>(shell.Server.GetMaterial(6)));
                Assert.Null(shell.Row(6));

                var stored = shell.Server.GetMaterial(4);
                // GetMaterial returns a copy, so this changes only the published material, not the
                // server's list.
                stored.State = MaterialState.Stored;
                shell.WorkItem.EventTopics["MaterialChanged"].Fire(other, new MamEventArgs<Material>(stored));
                Assert.Null(shell.Row(4));

                shell.Search("");
                shell.Select(4);
                // An empty list of opened dock parts disables queueing even with row 4 selected.
                shell.WorkItem.EventTopics["OpenedDockPartsChanged"].Fire(other, new MamEventArgs<List<string>>(new List<string>()));
                Assert.Equal(CommandStatus.Disabled, Status(shell, "PutInUploadQueue"));
            }
        }

        [Fact]
        public void AMissingSourceFileIsStruckThroughAndCannotBeQueued()
        {
            using (var shell = Open())
            {
                shell.Search("");
                shell.Select(7, 4);
                // Material 7 has no source file, so it stays out of the queue while 4 goes in.
                shell.Run("PutInUploadQueue");

                Assert.Equal(UploadState.NotInQueue, shell.Row(7).UploadState);
                Assert.Equal(UploadState.Ready, shell.Row(4).UploadState);
                var items = ((ListView)shell.Tree).Items.Cast<ListViewItem>();
                // SubItems[5] is the source file column, which is struck through only for the
                // missing file.
                Assert.True(items.Single(i => i.Text == "lost").SubItems[5].Font.Strikeout);
                Assert.False(items.Single(i => i.Text == "photo").SubItems[5].Font.Strikeout);
            }
        }
    }
}
