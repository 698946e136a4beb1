// The shell's part of this example, and no more: a form with a menu strip, a tool strip and a
// workspace, which serves the client entrance and the menus to the WorkItem, loads the upload
// module and tells it when the station is activated and when the shell closes.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Mam.Server;
using MamClient2;
using MamClient2.Infrastructure.Interface;
using MamClient2.UploadPart;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.WinForms;

namespace Example
{
    /// <summary>
    /// Hosts the root WorkItem and registers itself there as both IClientEntrance and
    /// IShellUIExtensionService, so modules reach the server and the shell's menus through its
    /// Services.
    /// </summary>
    public class ShellForm : Form, IClientEntrance, IShellUIExtensionService
    {
        MenuStrip _menu = new MenuStrip();
        ToolStrip _toolBar = new ToolStrip();

        [STAThread]
        static void Main()
        {
            var settings = ConfigurationManager.AppSettings;
            // The server stays open for the whole message loop: it is disposed only after
            // Application.Run returns, once the form has closed and its MamShellClosing
            // subscribers have run.
            using (var server = new LocalServer(settings["MaterialsFile"], settings["FileStoreServerAddress"], settings["FileStoreFolder"]))
            {
                Application.Run(new ShellForm(server));
            }
        }

        public ShellForm(IServerHandle server)
        {
            ServerHandle = server;
            Text = "上载";
            Size = new Size(1000, 600);
            var workspace = new DeckWorkspace { Dock = DockStyle.Fill };
            // WinForms docks the last-added control first, so the menu takes the top edge, the
            // tool bar sits below it, and the workspace, added first, fills the rest.
            Controls.Add(workspace);
            Controls.Add(_toolBar);
            Controls.Add(_menu);
            MainMenuStrip = _menu;

            RootWorkItem = new WorkItem();
            // The services and the workspace must be registered before the module is built below,
            // because its [ServiceDependency] properties are filled at build time and Load looks
            // up the workspace by name.
            RootWorkItem.Services.Add<IClientEntrance>(this);
            RootWorkItem.Services.Add<IShellUIExtensionService>(this);
            RootWorkItem.Workspaces.Add("ShellWorkspace", workspace);
            // There is no sign-in in this example.
            GlobalInfos.CurrentUserId = 1;
            RootWorkItem.Items.AddNew<UploadModule>().Load();
        }

        public WorkItem RootWorkItem { get; private set; }

        public IServerHandle ServerHandle { get; private set; }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // These topics fire once the window is first shown, so subscribers find the controls
            // created; the second topic reports the upload part as the only open dock part.
            RootWorkItem.EventTopics["MamStationActived"].Fire(this, EventArgs.Empty);
            RootWorkItem.EventTopics["OpenedDockPartsChanged"].Fire(this, new MamEventArgs<List<string>>(new List<string> { PartNames.UploadMats }));
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // This fires before the base call, so subscribers act before the FormClosing event's
            // own handlers run.
            RootWorkItem.EventTopics["MamShellClosing"].Fire(this, EventArgs.Empty);
            base.OnFormClosing(e);
        }

        public void AddTopMenu(string text)
        {
            // Top menus are keyed by their text, so adding the same text twice leaves one menu.
            if (FindMenu(text) == null)
                _menu.Items.Add(new ToolStripMenuItem(text));
        }

        public void AddToolBarSeparator()
        {
            _toolBar.Items.Add(new ToolStripSeparator());
        }

        public void AddSubmenuItemAndButton(string menu, Command command, string text, Image image)
        {
            var item = new ToolStripMenuItem(text, image);
            // The top menu must already exist through AddTopMenu; otherwise FindMenu gives null
            // and this line throws.
            FindMenu(menu).DropDownItems.Add(item);
            // One command drives both the menu item and the button, so enabling or disabling it
            // changes both.
            command.AddInvoker(item, "Click");

            var button = new ToolStripButton(text, image);
            _toolBar.Items.Add(button);
            command.AddInvoker(button, "Click");
        }

        ToolStripMenuItem FindMenu(string text)
        {
            // Returns the first top menu whose text matches exactly; items that are not
            // ToolStripMenuItem are skipped.
            return _menu.Items.OfType<ToolStripMenuItem>().FirstOrDefault(m => m.Text == text);
        }
    }
}
