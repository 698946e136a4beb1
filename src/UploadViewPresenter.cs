/*
 * Presenter for the upload view. It owns the material store, the row list that mirrors the store
 * into the view's binding source, and the upload thread that shares the store. OnViewSet builds
 * these three and wires their events; OnViewReady then shows the layout part and sets the initial
 * command states. Store progress reaches the view through the row list, and finished uploads are
 * removed and re-announced as changed materials. Commands queue, dequeue, start and stop uploads,
 * and a per-user timer schedule in WorkItem state can start the thread once.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Commands;
using Mam.Entity;
using Mam.ServerClientShareLib.FileTransfer;
using MamClient2.Infrastructure.Interface;
using Mam.EntityTransfer.Search;
using MamClient2.ConditionPart;
using MamClient2.SearchFilterLib;
using Mam.Server;

namespace MamClient2.UploadPart
{
    public partial class UploadViewPresenter : Presenter<IUploadView>
    {
        UploadMaterialStore _store;
        UploadRowList _rowList;
        UploadThread _uploadThread;
        IMaterialManager _matMgr;

        [EventPublication("MaterialSelected", PublicationScope.WorkItem)]
        public event EventHandler<MamEventArgs<Material>> MaterialSelected;

        [EventPublication("WatchMaterialStatus", PublicationScope.Global)]
        public event EventHandler<MamEventArgs<Material>> WatchMaterialStatus;

        [EventPublication("MaterialChanged", PublicationScope.WorkItem)]
        public event EventHandler<MamEventArgs<Material>> MaterialUpdated;

        [EventPublication("MaterialPart_MaterialActivated", PublicationScope.WorkItem)]
        public event EventHandler<MamEventArgs<Material>> EventMaterialActivated;

        [ServiceDependency]
        public IClientEntrance ClientEntrance
        {
            set
            {
                // Only the material manager is kept from the injected entrance.
                _matMgr = value.ServerHandle.MaterialManager;
            }
        }

        /// <summary>
        /// Keys are per user, so another user signing in does not inherit the schedule. The key
        /// values say download, but the upload timer reads them.
        /// </summary>
        bool EnableTimer
        {
            get
            {
                // A missing key reads as disabled.
                var obj = WorkItem.State[Constants.StateNames.UploadEnableTimer + GlobalInfos.CurrentUserId];
                return obj != null && (bool)obj;
            }
            set
            {
                WorkItem.State[Constants.StateNames.UploadEnableTimer + GlobalInfos.CurrentUserId] = value;
            }
        }

        DateTime ActTime
        {
            get
            {
                var obj = WorkItem.State[Constants.StateNames.UploadActTime + GlobalInfos.CurrentUserId];

                // A missing key reads as the current time at the moment of each read.
                if (obj == null)
                    return DateTime.Now;

                return (DateTime)obj;
            }
            set
            {
                WorkItem.State[Constants.StateNames.UploadActTime + GlobalInfos.CurrentUserId] = value;
            }
        }

        protected override void OnViewSet()
        {
            base.OnViewSet();

            _store = new UploadMaterialStore();

            _rowList = new UploadRowList(_store, base.View.ItemBindSource,WorkItem.Services.Get<IClientEntrance>().ServerHandle.MaterialManager);

            _rowList.MaterialUpdated += new EventHandler<MamEventArgs<Material>>(_rowList_MaterialUpdated);
            _rowList.MaterialUploadStateUpdated += new EventHandler<MamEventArgs<int>>(_rowList_MaterialUploadStateUpdated);

            // The upload thread is given the same store instance as the row list, plus the file
            // store server address.
            _uploadThread = new UploadThread(_store, WorkItem.Services.Get<IClientEntrance>().ServerHandle.FileStoreServerAddress);
            _uploadThread.WorkStateChenged += new EventHandler(_uploadThread_WorkStateChenged);            
        }

        void _rowList_MaterialUploadStateUpdated(object sender, MamEventArgs<int> e)
        {
            // The id is looked up in the store again, so the entry must still be stored when the
            // event arrives. A Done row is removed, re-read from the server and announced as
            // MaterialChanged and WatchMaterialStatus, all on the window thread. Any other state
            // just refreshes that one row.
            var state = _store.Find(e.Data).UploadState;
            if (state == UploadState.Done)
            {
                View.RunInWindowThread(new MethodInvoker(
                    ()
                    =>
                    {
                        _rowList.Remove(e.Data);
                        var mat = _matMgr.GetMaterial(e.Data);
                        FireMaterialUpdated(mat);
                        FireWatchMaterialStatus(mat);
                    })
                    );
            }
            else
            {
                base.View.Update(e.Data);
            }
        }

        void _uploadThread_WorkStateChenged(object sender, EventArgs e)
        {
            // RunInWindowThread moves the command status update onto the window thread.
            base.View.RunInWindowThread(new MethodInvoker(()
                =>{  UpdateThreadCommandStatus();}));
        }

        void _rowList_MaterialUpdated(object sender, MamEventArgs<Material> e)
        {
            FireWatchMaterialStatus(e.Data);
        }

        public override void OnViewReady()
        {
            base.OnViewReady();

            LayoutView part = base.WorkItem.SmartParts.AddNew<LayoutView>();
                        
            // From here on, broker results and search conditions are matched against this layout
            // part's tag.
            _tagIndicator = new TagIndicator(part.StringTag);

            base.WorkItem.Workspaces["ConditionPartWorkspace"].Show(part);

            UpdateCommandStatus(base.View.SelectedRows);
            UpdateThreadCommandStatus();
        }

        public void OnCloseView()
        {
            base.CloseView();
        }
        
        public void ItemActived(Material mat)
        {
            FireMaterialActived(mat);
        }
        public void SelectedItemChanged()
        {
            var rows = base.View.SelectedRows;

            UpdateCommandStatus(rows);

            // Only the first selected row is announced as the selected material; an empty
            // selection announces nothing.
            if(rows.Count > 0)
                FireMaterialSelected(rows[0].Mat);
        }

        public void TimerFired()
        {
            // Fires once. The timer flag is cleared before the start, so later ticks do nothing
            // until the flag is set again through the timer settings form.
            if (EnableTimer
                && !_uploadThread.IsWorking
                && DateTime.Now > ActTime)
            {
                EnableTimer = false;
                _uploadThread.Start();
                UpdateThreadCommandStatus();
            }
        }

        void UpdateCommandStatus(List<UploadRow> selectRows)
        {
            // Each command is enabled if at least one selected row allows the move. Rows missing
            // from the store are skipped, and an empty selection disables both commands.
            WorkItem.Commands["PutInUploadQueue"].Status = CanPutIntoQueue(selectRows) ? CommandStatus.Enabled : CommandStatus.Disabled;
            WorkItem.Commands["RemoveFromUploadQueue"].Status = CanRemoveFromQueue(selectRows) ? CommandStatus.Enabled : CommandStatus.Disabled;
        }

        bool CanRemoveFromQueue(List<UploadRow> selectRows)
        {
            foreach (var row in selectRows)
            {
                var m = _store.Find(row.MatId);
                if (m != null && m.CanRemoveFromQueue)
                    return true;
            }

            return false;
        }

        bool CanPutIntoQueue(List<UploadRow> selectRows)
        {
            foreach (var row in selectRows)
            {
                var m = _store.Find(row.MatId);
                if (m != null && m.CanPutIntoQueue)
                    return true;
            }

            return false;
        }

        void UpdateThreadCommandStatus()
        {
            // The two commands are always opposite: exactly one is enabled, following IsWorking.
            WorkItem.Commands["BeginUpload"].Status = _uploadThread.IsWorking?
            CommandStatus.Disabled:CommandStatus.Enabled;

            WorkItem.Commands["CancelUpload"].Status = _uploadThread.IsWorking?
                CommandStatus.Enabled:CommandStatus.Disabled;
        }

        [CommandHandler("BeginUpload")]
        public void BeginUploadCmd(Object sender, EventArgs args)
        {
            // Command states are not set here; they follow from the thread's WorkStateChenged
            // event.
            _uploadThread.Start();
        }

        [CommandHandler("BeginUploadInTimer")]
        public void BeginUploadInTimerCmd(Object sender, EventArgs args)
        {
            TimerSettingForm frm = new TimerSettingForm(EnableTimer, ActTime);

            // Settings change only on OK; any other result keeps the previous flag and time.
            if (frm.ShowDialog() == DialogResult.OK)
            {
                EnableTimer = frm.EnableTimer;
                ActTime = frm.ActTime;
            }
        }

        [CommandHandler("CancelUpload")]
        public void CancelUploadCmd(Object sender, EventArgs args)
        {
            _uploadThread.Stop();
        }

        [CommandHandler("PutInUploadQueue")]
        public void PutInUploadQueueCmd(Object sender, EventArgs args)
        {
            base.View.BeginUpdate();

            foreach (var row in base.View.SelectedRows)
            {
                // Each selected row is queued in the store by id; command states are not refreshed
                // afterwards.
                _store.PutIntoQueue(row.MatId);
            }

            base.View.EndUpdate();
        }

        [CommandHandler("RemoveFromUploadQueue")]
        public void RemoveFromUploadQueueCmd(Object sender, EventArgs args)
        {
            base.View.BeginUpdate();

            foreach (var row in base.View.SelectedRows)
            {
                // Each selected row is removed from both the store and the list, along with its
                // attachments when it is a top-level material. A row stays if the store refuses
                // the removal.
                _rowList.Remove(row);
            }

            base.View.EndUpdate();
        }

        #region Fire

        protected virtual void FireWatchMaterialStatus(Material mat)
        {
            // Published with global scope, so other parts receive it, and so does this presenter's
            // own OnWatchMaterialStatus.
            if (WatchMaterialStatus != null)
                WatchMaterialStatus(this, new MamEventArgs<Material>(mat));
        }

        protected virtual void FireMaterialUpdated(Material mat)
        {
            if (MaterialUpdated != null)
                MaterialUpdated(this, new MamEventArgs<Material>(mat));
        }


        #endregion

        #region Events

        #region external

        protected virtual void FireMaterialSelected(Material mat)
        {
            if (MaterialSelected != null)
            {
                try
                {
                    MaterialSelected(this, new MamEventArgs<Material>(mat));
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        private void FireMaterialActived(Material mat)
        {
            // Forwards the material the view reported as activated, unchanged.
            if (EventMaterialActivated != null)
                EventMaterialActivated(this, new MamEventArgs<Material>(mat));
        }

        #endregion

        #endregion
    }
}
