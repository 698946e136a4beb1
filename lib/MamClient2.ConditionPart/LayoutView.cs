/*
 * Builds a search panel whose button turns the name box text into a SearchConditionGroup,
 * publishes it globally, then asks the server's material manager and publishes the materials
 * found. Both publications run in order on the button's thread, so subscribers to the first can
 * alter the group before the query. The material manager is taken from the injected
 * ClientEntrance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Mam.Entity;
using Mam.EntityTransfer.Search;
using Mam.Server;
using MamClient2.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace MamClient2.ConditionPart
{
    /// <summary>
    /// The search panel: a name box and a search button. Its events carry itself as sender, tagged
    /// with StringTag, so the panel that shows it knows its own searches.
    /// </summary>
    [SmartPart]
    public class LayoutView : XtraUserControl
    {
        TextBox _nameBox = new TextBox();
        SimpleButton _searchButton = new SimpleButton();
        IMaterialManager _matMgr;

        [EventPublication("BeforeSendSearchCondition", PublicationScope.Global)]
        public event EventHandler<MamEventArgs<SearchConditionGroup>> BeforeSendSearchCondition;

        [EventPublication("GottenMaterials", PublicationScope.Global)]
        public event EventHandler<MamEventArgs<ICollection<Material>>> GottenMaterials;

        public LayoutView()
        {
            // Each instance gets its own GUID, so a TagIndicator built from it matches only this
            // panel's events, since IsMatch compares Tag by Equals.
            StringTag = Guid.NewGuid().ToString();
            Tag = StringTag;

            _nameBox.Dock = DockStyle.Fill;
            _searchButton.Dock = DockStyle.Right;
            _searchButton.Text = "查询";
            _searchButton.Click += (sender, e) => Search();
            Padding = new Padding(8, 12, 8, 0);
            Controls.Add(_nameBox);
            // The button, added last, is docked first at the right, so the fill-docked box takes
            // the remaining width.
            Controls.Add(_searchButton);
        }

        public string StringTag { get; private set; }

        [ServiceDependency]
        public IClientEntrance ClientEntrance
        {
            // Only the material manager is kept; Search relies on it being injected first.
            set { _matMgr = value.ServerHandle.MaterialManager; }
        }

        /// <summary>
        /// Subscribers may change the conditions before the server is asked.
        /// </summary>
        void Search()
        {
            var group = new SearchConditionGroup { Name = _nameBox.Text };
            if (BeforeSendSearchCondition != null)
                BeforeSendSearchCondition(this, new MamEventArgs<SearchConditionGroup>(group));

            // Subscribers such as FixedMatStateAlter may have replaced the group's States by now.
            ICollection<Material> mats = _matMgr.SearchMaterials(group);
            if (GottenMaterials != null)
                GottenMaterials(this, new MamEventArgs<ICollection<Material>>(mats));
        }
    }
}
