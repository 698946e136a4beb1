// Stand-in for the DevExpress WinForms controls (commercial, not served by any registry),
// written for this project. The TreeList is a ListView in Details view that shows the rows of
// a BindingSource as a tree (children indented under their parent).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// Only ImageIndex is here, while the DevExpress enum has many more kinds of change, such as
    /// Add.
    /// </summary>
    public enum NodeChangeTypeEnum
    {
        ImageIndex
    }

    public class NodeChangedEventArgs : EventArgs
    {
        public TreeListNode Node { get; internal set; }
        public NodeChangeTypeEnum ChangeType { get; internal set; }
    }

    public delegate void NodeChangedEventHandler(object sender, NodeChangedEventArgs e);

    public class GetCustomNodeCellStyleEventArgs : EventArgs
    {
        public TreeListColumn Column { get; internal set; }
        public TreeListNode Node { get; internal set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);

    public class TreeListHitInfo
    {
        public TreeListNode Node { get; internal set; }
    }

    public class TreeListAppearanceCollection
    {
        public AppearanceObject TreeLine { get; } = new AppearanceObject();
    }

    public class TreeListOptionsBehavior
    {
        public bool KeepSelectedOnClick { get; set; } = true;
    }

    public class TreeListOptionsSelection
    {
        private readonly ListView _owner;

        internal TreeListOptionsSelection(ListView owner)
        {
            _owner = owner;
        }

        public bool MultiSelect
        {
            get { return _owner.MultiSelect; }
            set { _owner.MultiSelect = value; }
        }
    }

    public class TreeListOptionsView
    {
        /// <summary>
        /// This is only stored, and no indicator column is drawn whatever its value. In DevExpress,
        /// true shows the indicator panel beside the rows.
        /// </summary>
        public bool ShowIndicator { get; set; } = true;
    }

    public class TreeList : ListView, ISupportInitialize
    {
        private object _dataSource;
        private bool _initializing;
        private int _lockCount;
        private bool _reloadPending;
        private readonly List<TreeListNode> _nodesByIndex = new List<TreeListNode>();
        private PropertyDescriptorCollection _props;

        public TreeList()
        {
            View = System.Windows.Forms.View.Details;
            FullRowSelect = true;
            HideSelection = false;
            MultiSelect = false;
            OptionsSelection = new TreeListOptionsSelection(this);
        }

        public event NodeChangedEventHandler NodeChanged;
        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;
        public event EventHandler SelectionChanged;

        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        public new List<TreeListColumn> Columns { get; } = new List<TreeListColumn>();
        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsSelection OptionsSelection { get; }
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListNodes Nodes { get; } = new TreeListNodes();
        public string KeyFieldName { get; set; } = "ID";
        public string ParentFieldName { get; set; } = "ParentID";

        public new BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Default; }
            set
            {
                base.BorderStyle = value == BorderStyles.NoBorder
                    ? System.Windows.Forms.BorderStyle.None
                    : System.Windows.Forms.BorderStyle.Fixed3D;
            }
        }

        public ImageList SelectImageList
        {
            get { return SmallImageList; }
            set { SmallImageList = value; }
        }

        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                if (_dataSource is IBindingList old)
                {
                    old.ListChanged -= OnListChanged;
                }
                _dataSource = value;
                if (_dataSource is IBindingList list)
                {
                    list.ListChanged += OnListChanged;
                }
                ReloadNodes();
            }
        }

        public IEnumerable<TreeListNode> Selection
        {
            get { return SelectedItems.Cast<ListViewItem>().Select(i => (TreeListNode)i.Tag).ToList(); }
        }

        public void BeginInit()
        {
            _initializing = true;
        }

        /// <summary>
        /// ListView headers are rebuilt from Columns only here, so a column added, hidden or moved
        /// after EndInit does not show until EndInit runs again. DevExpress shows such a change at
        /// once.
        /// </summary>
        public void EndInit()
        {
            _initializing = false;
            base.Columns.Clear();
            foreach (TreeListColumn column in VisibleColumns())
            {
                base.Columns.Add(column.Caption, column.Width);
            }
            ReloadNodes();
        }

        public void LockReloadNodes()
        {
            _lockCount++;
        }

        public void UnlockReloadNodes()
        {
            _lockCount--;
            if (_lockCount == 0 && _reloadPending)
            {
                ReloadNodes();
            }
        }

        public TreeListHitInfo CalcHitInfo(Point point)
        {
            ListViewItem item = HitTest(point).Item;
            return new TreeListHitInfo { Node = item == null ? null : (TreeListNode)item.Tag };
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectionChanged?.Invoke(this, e);
        }

        private List<TreeListColumn> VisibleColumns()
        {
            return Columns.Where(c => c.Visible && c.VisibleIndex >= 0).OrderBy(c => c.VisibleIndex).ToList();
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged && !_reloadPending
                && _lockCount == 0 && e.NewIndex >= 0 && e.NewIndex < _nodesByIndex.Count)
            {
                FillCells(_nodesByIndex[e.NewIndex], VisibleColumns());
                return;
            }
            ReloadNodes();
        }

        private void ReloadNodes()
        {
            if (_initializing || _lockCount > 0)
            {
                _reloadPending = true;
                return;
            }
            _reloadPending = false;
            var selectedKeys = new HashSet<object>(Selection.Select(n => n.Key));
            object topKey = TopItem == null ? null : ((TreeListNode)TopItem.Tag).Key;

            var list = _dataSource as IList ?? new object[0];
            _props = ListBindingHelper.GetListItemProperties(list);
            PropertyDescriptor keyProp = _props.Find(KeyFieldName, true);
            PropertyDescriptor parentProp = _props.Find(ParentFieldName, true);

            _nodesByIndex.Clear();
            Nodes.Clear();
            var byKey = new Dictionary<object, TreeListNode>();
            for (int i = 0; i < list.Count; i++)
            {
                var node = new TreeListNode(i, keyProp == null ? null : keyProp.GetValue(list[i]));
                _nodesByIndex.Add(node);
                if (node.Key != null && !byKey.ContainsKey(node.Key))
                {
                    byKey.Add(node.Key, node);
                }
            }
            foreach (TreeListNode node in _nodesByIndex)
            {
                object parentKey = parentProp == null ? null : parentProp.GetValue(list[node.Id]);
                TreeListNode parent;
                if (parentKey != null && byKey.TryGetValue(parentKey, out parent) && parent != node)
                {
                    parent.Nodes.Add(node);
                }
                else
                {
                    Nodes.Add(node);
                }
            }

            BeginUpdate();
            Items.Clear();
            AddItems(Nodes, 0, VisibleColumns(), selectedKeys);
            EndUpdate();
            foreach (ListViewItem item in Items)
            {
                if (Equals(((TreeListNode)item.Tag).Key, topKey))
                {
                    TopItem = item;
                }
            }
        }

        private void AddItems(TreeListNodes nodes, int level, List<TreeListColumn> columns, HashSet<object> selectedKeys)
        {
            foreach (TreeListNode node in nodes)
            {
                node.Item = new ListViewItem { Tag = node, IndentCount = level, UseItemStyleForSubItems = false };
                for (int c = 1; c < columns.Count; c++)
                {
                    node.Item.SubItems.Add("");
                }
                FillCells(node, columns);
                NodeChanged?.Invoke(this, new NodeChangedEventArgs { Node = node, ChangeType = NodeChangeTypeEnum.ImageIndex });
                Items.Add(node.Item);
                node.Item.Selected = node.Key != null && selectedKeys.Contains(node.Key);
                AddItems(node.Nodes, level + 1, columns, selectedKeys);
            }
        }

        private void FillCells(TreeListNode node, List<TreeListColumn> columns)
        {
            object row = ((IList)_dataSource)[node.Id];
            for (int c = 0; c < columns.Count; c++)
            {
                TreeListColumn column = columns[c];
                PropertyDescriptor prop = _props.Find(column.FieldName ?? "", true);
                object value = prop == null ? null : prop.GetValue(row);
                string text = value == null ? "" : value.ToString();
                // ColumnEdit is never used, so every cell shows its value as text. DevExpress
                // draws the column's repository editor instead, such as an image combo box or a
                // progress bar.
                if (column.Format.FormatType == FormatType.Numeric && !string.IsNullOrEmpty(column.Format.FormatString)
                    && value is IFormattable formattable)
                {
                    text = formattable.ToString(column.Format.FormatString, null);
                }
                var e = new GetCustomNodeCellStyleEventArgs { Column = column, Node = node };
                NodeCellStyle?.Invoke(this, e);
                ListViewItem.ListViewSubItem cell = node.Item.SubItems[c];
                cell.Text = text;
                // Of the appearance a NodeCellStyle handler fills, only Font is applied and its
                // BackColor is ignored here. DevExpress also paints the cell with the handler's
                // colors.
                cell.Font = e.Appearance.Font ?? Font;
            }
        }
    }
}

namespace DevExpress.XtraTreeList.Data
{
    public enum UnboundColumnType
    {
        Bound,
        String
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumnOptions
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool FixedWidth { get; set; }
    }

    public class TreeListColumn
    {
        public string Caption { get; set; } = "";
        public string FieldName { get; set; } = "";
        public string Name { get; set; } = "";
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public int Width { get; set; } = 75;
        public RepositoryItem ColumnEdit { get; set; }
        public FormatInfo Format { get; } = new FormatInfo();
        public TreeListColumnOptions OptionsColumn { get; } = new TreeListColumnOptions();
        public Data.UnboundColumnType UnboundType { get; set; }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        internal TreeListNode(int id, object key)
        {
            Id = id;
            Key = key;
        }

        public int Id { get; }
        public TreeListNodes Nodes { get; } = new TreeListNodes();
        /// <summary>
        /// This is only stored, and the row shows ImageIndex whether focused or not. DevExpress
        /// shows SelectImageIndex for the focused node.
        /// </summary>
        public int SelectImageIndex { get; set; } = -1;
        internal object Key { get; }
        internal ListViewItem Item { get; set; }

        public bool Selected
        {
            get { return Item.Selected; }
            set { Item.Selected = value; }
        }

        public int ImageIndex
        {
            get { return Item.ImageIndex; }
            set { Item.ImageIndex = value; }
        }
    }

    public class TreeListNodes : List<TreeListNode>
    {
    }
}
