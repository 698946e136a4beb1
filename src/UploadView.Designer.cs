namespace MamClient2.UploadPart
{
    partial class UploadView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null)
                {
                    _presenter.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UploadView));
            this.simpleButtonStop = new DevExpress.XtraEditors.SimpleButton();
            this.imageList3 = new System.Windows.Forms.ImageList(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.simpleButtonStart = new DevExpress.XtraEditors.SimpleButton();
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colMatId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colUploadState = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.colUploadStateName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colPercent = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.colSourceFile = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colSize = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colMatState = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colErrMsg = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.inQueueMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.outQueueMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadRowBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.simpleButtonStartInTimer = new DevExpress.XtraEditors.SimpleButton();
            this.condPartWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uploadRowBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // simpleButtonStop
            // 
            this.simpleButtonStop.ImageIndex = 1;
            this.simpleButtonStop.ImageList = this.imageList3;
            this.simpleButtonStop.Location = new System.Drawing.Point(551, 12);
            this.simpleButtonStop.Name = "simpleButtonStop";
            this.simpleButtonStop.Size = new System.Drawing.Size(62, 25);
            this.simpleButtonStop.TabIndex = 1;
            this.simpleButtonStop.Text = "停止";
            // 
            // imageList3
            // 
            this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
            this.imageList3.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList3.Images.SetKeyName(0, "control_play.png");
            this.imageList3.Images.SetKeyName(1, "control_stop.png");
            this.imageList3.Images.SetKeyName(2, "clock.png");
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "doc_table.png");
            this.imageList2.Images.SetKeyName(1, "films.png");
            this.imageList2.Images.SetKeyName(2, "sound.png");
            this.imageList2.Images.SetKeyName(3, "picture.png");
            this.imageList2.Images.SetKeyName(4, "email_open_image.png");
            // 
            // simpleButtonStart
            // 
            this.simpleButtonStart.ImageIndex = 0;
            this.simpleButtonStart.ImageList = this.imageList3;
            this.simpleButtonStart.Location = new System.Drawing.Point(426, 12);
            this.simpleButtonStart.Name = "simpleButtonStart";
            this.simpleButtonStart.Size = new System.Drawing.Size(60, 25);
            this.simpleButtonStart.TabIndex = 0;
            this.simpleButtonStart.Text = "启动";
            // 
            // treeList1
            // 
            this.treeList1.Appearance.TreeLine.BackColor = System.Drawing.Color.DarkGray;
            this.treeList1.Appearance.TreeLine.Options.UseBackColor = true;
            this.treeList1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colName,
            this.colMatId,
            this.colUploadState,
            this.colUploadStateName,
            this.colPercent,
            this.colSourceFile,
            this.colSize,
            this.colMatState,
            this.colErrMsg});
            this.treeList1.ContextMenuStrip = this.contextMenuStrip1;
            this.treeList1.DataSource = this.uploadRowBindingSource;
            this.treeList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList1.KeyFieldName = "MatId";
            this.treeList1.Location = new System.Drawing.Point(0, 41);
            this.treeList1.Name = "treeList1";
            this.treeList1.OptionsBehavior.KeepSelectedOnClick = false;
            this.treeList1.OptionsSelection.MultiSelect = true;
            this.treeList1.OptionsView.ShowIndicator = false;
            this.treeList1.ParentFieldName = "ParentMatId";
            this.treeList1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemProgressBar1,
            this.repositoryItemImageComboBox1});
            this.treeList1.SelectImageList = this.imageList2;
            this.treeList1.Size = new System.Drawing.Size(748, 381);
            this.treeList1.TabIndex = 1;
            this.treeList1.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.treeList1_NodeCellStyle);
            // 
            // colName
            // 
            this.colName.Caption = Properties.Resources.Name;
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowEdit = false;
            this.colName.OptionsColumn.AllowFocus = false;
            this.colName.OptionsColumn.ReadOnly = true;
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            this.colName.Width = 159;
            // 
            // colMatId
            // 
            this.colMatId.Caption = Properties.Resources.Id;
            this.colMatId.FieldName = "MatId";
            this.colMatId.Name = "colMatId";
            this.colMatId.OptionsColumn.AllowEdit = false;
            this.colMatId.OptionsColumn.AllowFocus = false;
            this.colMatId.OptionsColumn.ReadOnly = true;
            this.colMatId.Visible = true;
            this.colMatId.VisibleIndex = 1;
            this.colMatId.Width = 63;
            // 
            // colUploadState
            // 
            this.colUploadState.ColumnEdit = this.repositoryItemImageComboBox1;
            this.colUploadState.FieldName = "UploadState";
            this.colUploadState.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colUploadState.Name = "colUploadState";
            this.colUploadState.OptionsColumn.AllowEdit = false;
            this.colUploadState.OptionsColumn.AllowFocus = false;
            this.colUploadState.OptionsColumn.FixedWidth = true;
            this.colUploadState.OptionsColumn.ReadOnly = true;
            this.colUploadState.Visible = true;
            this.colUploadState.VisibleIndex = 2;
            this.colUploadState.Width = 20;
            // 
            // repositoryItemImageComboBox1
            // 
            this.repositoryItemImageComboBox1.AutoHeight = false;
            this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBox1.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", 0, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", 1, 1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", 2, 2),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", 3, 3),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", 4, 4)});
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            this.repositoryItemImageComboBox1.SmallImages = this.imageList1;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "307.ico");
            this.imageList1.Images.SetKeyName(1, "304.ico");
            this.imageList1.Images.SetKeyName(2, "Private.ico");
            this.imageList1.Images.SetKeyName(3, "tick.ico");
            this.imageList1.Images.SetKeyName(4, "ico111.ico");
            this.imageList1.Images.SetKeyName(5, "ico251.ico");
            this.imageList1.Images.SetKeyName(6, "hourglass.ico");
            this.imageList1.Images.SetKeyName(7, "ico191.ico");
            this.imageList1.Images.SetKeyName(8, "Stop.bmp");
            // 
            // colUploadStateName
            // 
            this.colUploadStateName.Caption = Properties.Resources.UploadState;
            this.colUploadStateName.FieldName = "UploadStateName";
            this.colUploadStateName.Name = "colUploadStateName";
            this.colUploadStateName.OptionsColumn.AllowEdit = false;
            this.colUploadStateName.OptionsColumn.AllowFocus = false;
            this.colUploadStateName.OptionsColumn.FixedWidth = true;
            this.colUploadStateName.Visible = true;
            this.colUploadStateName.VisibleIndex = 3;
            // 
            // colPercent
            // 
            this.colPercent.Caption = Properties.Resources.UploadPercent;
            this.colPercent.ColumnEdit = this.repositoryItemProgressBar1;
            this.colPercent.FieldName = "Percent";
            this.colPercent.Name = "colPercent";
            this.colPercent.OptionsColumn.AllowEdit = false;
            this.colPercent.OptionsColumn.AllowFocus = false;
            this.colPercent.OptionsColumn.FixedWidth = true;
            this.colPercent.OptionsColumn.ReadOnly = true;
            this.colPercent.Visible = true;
            this.colPercent.VisibleIndex = 4;
            // 
            // repositoryItemProgressBar1
            // 
            this.repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";
            this.repositoryItemProgressBar1.ShowTitle = true;
            // 
            // colSourceFile
            // 
            this.colSourceFile.Caption = Properties.Resources.SourceFile;
            this.colSourceFile.FieldName = "SourceFile";
            this.colSourceFile.Name = "colSourceFile";
            this.colSourceFile.OptionsColumn.AllowEdit = false;
            this.colSourceFile.OptionsColumn.AllowFocus = false;
            this.colSourceFile.OptionsColumn.ReadOnly = true;
            this.colSourceFile.Visible = true;
            this.colSourceFile.VisibleIndex = 5;
            this.colSourceFile.Width = 145;
            // 
            // colSize
            // 
            this.colSize.Caption = Properties.Resources.Size;
            this.colSize.FieldName = "Size";
            this.colSize.Format.FormatString = "###,###,###,##0";
            this.colSize.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colSize.Name = "colSize";
            this.colSize.OptionsColumn.AllowEdit = false;
            this.colSize.OptionsColumn.AllowFocus = false;
            this.colSize.OptionsColumn.FixedWidth = true;
            this.colSize.OptionsColumn.ReadOnly = true;
            this.colSize.Visible = true;
            this.colSize.VisibleIndex = 6;
            this.colSize.Width = 71;
            // 
            // colMatState
            // 
            this.colMatState.Caption = Properties.Resources.MatState;
            this.colMatState.FieldName = "MatState";
            this.colMatState.Name = "colMatState";
            this.colMatState.OptionsColumn.AllowEdit = false;
            this.colMatState.OptionsColumn.AllowFocus = false;
            this.colMatState.OptionsColumn.FixedWidth = true;
            this.colMatState.OptionsColumn.ReadOnly = true;
            this.colMatState.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            this.colMatState.Visible = true;
            this.colMatState.VisibleIndex = 7;
            this.colMatState.Width = 71;
            // 
            // colErrMsg
            // 
            this.colErrMsg.Caption = Properties.Resources.ErrMsg;
            this.colErrMsg.FieldName = "ErrMsg";
            this.colErrMsg.Name = "colErrMsg";
            this.colErrMsg.OptionsColumn.AllowEdit = false;
            this.colErrMsg.OptionsColumn.AllowFocus = false;
            this.colErrMsg.OptionsColumn.ReadOnly = true;
            this.colErrMsg.Visible = true;
            this.colErrMsg.VisibleIndex = 8;
            this.colErrMsg.Width = 69;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.inQueueMenuItem,
            this.outQueueMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(161, 48);
            // 
            // inQueueMenuItem
            // 
            this.inQueueMenuItem.Name = "inQueueMenuItem";
            this.inQueueMenuItem.Size = new System.Drawing.Size(160, 22);
            this.inQueueMenuItem.Text = Properties.Resources.PutInUploadQueue;
            // 
            // outQueueMenuItem
            // 
            this.outQueueMenuItem.Name = "outQueueMenuItem";
            this.outQueueMenuItem.Size = new System.Drawing.Size(160, 22);
            this.outQueueMenuItem.Text = Properties.Resources.RemoveFromUploadQueue;
            // 
            // uploadRowBindingSource
            // 
            this.uploadRowBindingSource.DataSource = typeof(UploadRow);
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.simpleButtonStartInTimer);
            this.panelControl1.Controls.Add(this.condPartWorkspace);
            this.panelControl1.Controls.Add(this.simpleButtonStop);
            this.panelControl1.Controls.Add(this.simpleButtonStart);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(748, 41);
            this.panelControl1.TabIndex = 2;
            // 
            // simpleButtonStartInTimer
            // 
            this.simpleButtonStartInTimer.ImageIndex = 2;
            this.simpleButtonStartInTimer.ImageList = this.imageList3;
            this.simpleButtonStartInTimer.Location = new System.Drawing.Point(489, 12);
            this.simpleButtonStartInTimer.Name = "simpleButtonStartInTimer";
            this.simpleButtonStartInTimer.Size = new System.Drawing.Size(60, 25);
            this.simpleButtonStartInTimer.TabIndex = 2;
            this.simpleButtonStartInTimer.Text = "Timer";
            // 
            // condPartWorkspace
            // 
            this.condPartWorkspace.Dock = System.Windows.Forms.DockStyle.Left;
            this.condPartWorkspace.Location = new System.Drawing.Point(0, 0);
            this.condPartWorkspace.Name = "condPartWorkspace";
            this.condPartWorkspace.Size = new System.Drawing.Size(415, 41);
            this.condPartWorkspace.TabIndex = 0;
            this.condPartWorkspace.Text = "deckWorkspace1";
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 30000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // UploadView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeList1);
            this.Controls.Add(this.panelControl1);
            this.Name = "UploadView";
            this.Size = new System.Drawing.Size(748, 422);
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uploadRowBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colUploadState;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colPercent;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colSourceFile;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colSize;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colMatState;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colErrMsg;
        private System.Windows.Forms.BindingSource uploadRowBindingSource;
        private DevExpress.XtraEditors.SimpleButton simpleButtonStop;
        private DevExpress.XtraEditors.SimpleButton simpleButtonStart;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem inQueueMenuItem;
        private System.Windows.Forms.ToolStripMenuItem outQueueMenuItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repositoryItemProgressBar1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ImageList imageList2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colUploadStateName;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace condPartWorkspace;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colMatId;
        private System.Windows.Forms.ImageList imageList3;
        private DevExpress.XtraEditors.SimpleButton simpleButtonStartInTimer;
        private System.Windows.Forms.Timer timer1;
    }
}
