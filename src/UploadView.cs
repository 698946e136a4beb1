/*
 * Shows upload rows in a DevExpress tree bound to uploadRowBindingSource, with rows nested by
 * ParentMatId under the row whose MatId matches. Once loaded, the view wires the named commands of
 * the presenter's WorkItem to its buttons and menu items, then tells the presenter it is ready.
 * Selection changes, double clicks and the 30-second timer ticks are passed on to the presenter.
 * BeginUpdate and EndUpdate wrap bulk changes, holding back selection notices until a single one
 * is sent at the end, and Update and RunInWindowThread move work onto the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using System.Drawing;

namespace MamClient2.UploadPart
{
    [SmartPart]
    public partial class UploadView : DevExpress.XtraEditors.XtraUserControl, IUploadView
    {
        /// <summary>
        /// Set only through the Presenter setter and disposed in Dispose; OnLoad uses it, so it
        /// must be injected before the control loads.
        /// </summary>
        private UploadViewPresenter _presenter;

        public UploadView()
        {
            // Creates every control field, so it must run before any of them is touched below.
            InitializeComponent();
            //多语言化
            simpleButtonStart.Text = Properties.Resources.Start;
            simpleButtonStartInTimer.Text = Properties.Resources.BeginUploadInTimer;
            simpleButtonStop.Text = Properties.Resources.Stop;
            condPartWorkspace.Name = "ConditionPartWorkspace";
            treeList1.SelectionChanged += new EventHandler(treeList1_SelectionChanged);
            treeList1.NodeChanged += new DevExpress.XtraTreeList.NodeChangedEventHandler(treeList1_NodeChanged);
            treeList1.MouseUp += new MouseEventHandler(treeList1_MouseUp);
            treeList1.MouseDoubleClick += new MouseEventHandler(treeList1_MouseDoubleClick);
        }
        /// <summary>
        /// 页面初始化
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // Each named command gets the control's Click event as an invoker, so a click runs
            // that command's handler in the WorkItem.
            _presenter.WorkItem.Commands["BeginUpload"].AddInvoker(simpleButtonStart, "Click");
            _presenter.WorkItem.Commands["BeginUploadInTimer"].AddInvoker(simpleButtonStartInTimer, "Click");
            _presenter.WorkItem.Commands["CancelUpload"].AddInvoker(simpleButtonStop, "Click");
            _presenter.WorkItem.Commands["PutInUploadQueue"].AddInvoker(inQueueMenuItem, "Click");
            _presenter.WorkItem.Commands["RemoveFromUploadQueue"].AddInvoker(outQueueMenuItem, "Click");

            _presenter.OnViewReady();
            base.OnLoad(e);
        }
        /// <summary>
        /// Created once per view and given to source-file cells whose file is missing.
        /// </summary>
        private Font _strikeOutFont = new Font("Arial", 9, System.Drawing.FontStyle.Strikeout);
        /// <summary>
        /// True between BeginUpdate and EndUpdate; while it is set, SelectionChanged is not passed
        /// on.
        /// </summary>
        private bool _isUpdating = false;
        #region 公开方法

        /// <summary>
        /// ObjectBuilder builds a new presenter and injects it here, and the setter links the
        /// presenter back to this view.
        /// </summary>
        [CreateNew]
        public UploadViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        #endregion

        #region IUploadView 成员

        /// <summary>
        /// 数据源
        /// </summary>
        public BindingSource ItemBindSource
        {
            get
            {
                return uploadRowBindingSource;
            }
        }

        public List<UploadRow> SelectedRows
        {
            get
            {
                List<UploadRow> rows = new List<UploadRow>();
                foreach (TreeListNode item in treeList1.Selection)
                {
                    // Node Id is used as the row's index in the binding list; if the item is not
                    // an UploadRow, null is added.
                    UploadRow row = uploadRowBindingSource.List[item.Id] as UploadRow;
                    rows.Add(row);
                }
                return rows;
            }
        }

        /// <summary>
        /// 开始更新
        /// </summary>
        public void BeginUpdate()
        {
            _isUpdating = true;
            treeList1.BeginUpdate();
            treeList1.LockReloadNodes();
        }

        /// <summary>
        /// 结束更新
        /// </summary>
        public void EndUpdate()
        {
            // Reloading is unlocked before EndUpdate, then the flag is cleared and the presenter
            // is told once, since selection changes during the update were dropped.
            treeList1.UnlockReloadNodes();
            treeList1.EndUpdate();
            _isUpdating = false;
            _presenter.SelectedItemChanged();
        }
        /// <summary>
        /// 线程间的调用
        /// </summary>
        /// <param name="invoker"></param>
        public void RunInWindowThread(MethodInvoker invoker)
        {
            // From another thread, BeginInvoke queues the invoker on the UI thread and returns at
            // once; on the UI thread it runs straight away.
            if(InvokeRequired)
            {
                BeginInvoke(invoker);
                return;
            }
            invoker();
        }
        /// <summary>
        /// 根据主资定位，更新显示
        /// </summary>
        public void Update(int matId)
        {
            // Scans the rows in order and resets only the first one with a matching MatId, so the
            // tree redraws that row; if no row matches, nothing changes.
            MethodInvoker invoker = () =>
            {
                for (int i = 0; i < uploadRowBindingSource.Count; i++ )
                {
                    UploadRow row = uploadRowBindingSource[i] as UploadRow;
                    if (row.MatId == matId)
                    {
                        uploadRowBindingSource.ResetItem(i);
                        return;
                    }
                }
            };
            if (InvokeRequired)
            {
                BeginInvoke(invoker);
                return;
            }
            invoker();           
        }
       
        #endregion

        #region 私有方法

        void treeList1_MouseUp(object sender, MouseEventArgs e)
        {
            // Focus is taken on every mouse-up, whichever button is pressed.
            treeList1.Focus();
            if (e.Button == MouseButtons.Right && e.Clicks == 1)
            {
                DevExpress.XtraTreeList.TreeListHitInfo info = treeList1.CalcHitInfo(new Point(e.X, e.Y));
                if (info.Node != null)
                {
                    // A right click on an unselected node replaces the selection with that node,
                    // so the context menu acts on it; a right click on a node that is already
                    // selected keeps the whole multi-selection.
                    if (!info.Node.Selected)//当鼠标恰好落在节点上时
                    {
                        UnselectAllNodes(treeList1.Nodes);
                        info.Node.Selected = true;
                    }
                }
            }
        }

        private void treeList1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                DevExpress.XtraTreeList.TreeListHitInfo info = treeList1.CalcHitInfo(new Point(e.X, e.Y));
                if (info.Node != null)
                {
                    // The clicked row's Mat is handed to the presenter as the activated item.
                    UploadRow row = uploadRowBindingSource.List[info.Node.Id] as UploadRow;
                    _presenter.ItemActived(row.Mat);
                }
            }
        }

        /// <summary>
        /// 树结构节点变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void treeList1_NodeChanged(object sender, DevExpress.XtraTreeList.NodeChangedEventArgs e)
        {
            // Only image index changes are handled; top-level rows (ParentMatId 0) use Mat.Type as
            // an index into imageList2, and child rows always use index 4.
            if (e.ChangeType == DevExpress.XtraTreeList.NodeChangeTypeEnum.ImageIndex)
            {
                UploadRow row = uploadRowBindingSource.List[e.Node.Id] as UploadRow;
                if (row.ParentMatId == 0)
                {
                    e.Node.ImageIndex = (int)row.Mat.Type;
                    e.Node.SelectImageIndex = (int)row.Mat.Type;
                }
                else
                {
                    e.Node.ImageIndex = 4;
                    e.Node.SelectImageIndex = 4;
                }
            }
        }
        void treeList1_SelectionChanged(object sender, EventArgs e)
        {
            if (!_isUpdating)
            {
                _presenter.SelectedItemChanged();
            }
        }
        private void treeList1_NodeCellStyle(object sender, DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs e)
        {
            if (e.Column == colSourceFile)
            {
                try
                {
                    // Node Ids beyond the list, and an ArgumentOutOfRangeException from the
                    // lookup, leave the default font in place.
                    if (e.Node.Id < this.uploadRowBindingSource.Count)
                    {
                        UploadRow row = uploadRowBindingSource.List[e.Node.Id] as UploadRow;
                        if (!row.SourceFileExist)//素材不存在
                        {
                            e.Appearance.Font = _strikeOutFont;
                        }
                    }
                }
                catch (ArgumentOutOfRangeException) { }
            }
        }
        /// <summary>
        /// 取消所有节点为未选择状态（递归）
        /// </summary>
        /// <param name="nodes"></param>
        private void UnselectAllNodes(TreeListNodes nodes)
        {
            // Clears the selection depth-first across every level of the tree.
            foreach (TreeListNode node in nodes)
            {
                node.Selected = false;
                UnselectAllNodes(node.Nodes);
            }
        }

        /// <summary>
        /// 定时器工作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Runs every 30000 ms, as the timer is enabled from creation.
            _presenter.TimerFired();
        }
        #endregion
    }
}
