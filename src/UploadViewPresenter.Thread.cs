/*
 * Handles broker events for the upload presenter. Search conditions are narrowed to Prepared and
 * Deleted materials, and search results are loaded into the row list. Materials announced as
 * Prepared are added and queued, and materials leaving those two states are removed. Search
 * results and conditions are accepted only from a sender matching the presenter's tag indicator,
 * which OnViewReady sets.
 */
using System;
using System.Collections.Generic;
using Mam;
using Mam.ServerClientShareLib.FileTransfer;
using Mam.Entity;
using Microsoft.Practices.CompositeUI.EventBroker;
using System.Windows.Forms;
using MamClient2.Infrastructure.Interface;

namespace MamClient2.UploadPart
{
    partial class UploadViewPresenter
    {
        [EventSubscription("GottenMaterials", ThreadOption.UserInterface)]
        public void OnGottenMaterials(Object sender, MamEventArgs<ICollection<Mam.Entity.Material>> eventArgs)
        {
            if (_tagIndicator.IsMatch(sender))
            {
                // BeginUpdate and EndUpdate bracket the whole refresh, so the view takes the batch
                // as one update.
                base.View.BeginUpdate();

                _rowList.Refresh(eventArgs.Data);

                base.View.EndUpdate();
            }
        }

        [EventSubscription("MamShellClosing", ThreadOption.Publisher)]
        public void OnShellForceClosing(object sender, EventArgs eventArgs)
        {
            // Runs on the publisher's thread and stops the upload thread as the shell closes.
            _uploadThread.Stop();
        }

        [EventSubscription("WatchMaterialStatus", ThreadOption.UserInterface)]
        public void OnWatchMaterialStatus(object sender, MamEventArgs<Mam.Entity.Material> eventArgs)
        {
            // This presenter publishes WatchMaterialStatus itself, including for every row it
            // adds. Its own events are ignored here, so they do not feed back into Add.
            if (object.ReferenceEquals(sender, this))
                return;
            
            var mat = eventArgs.Data;

            if (mat.State == MaterialState.Prepared)
                _rowList.Add(mat,true);
        }

        [EventSubscription("MaterialChanged", ThreadOption.UserInterface)]
        public void OnMaterialUpdated(object sender, MamEventArgs<Mam.Entity.Material> eventArgs)
        {
            var mat = eventArgs.Data;
            // Deleted materials keep their rows, matching the search filter below that admits
            // Prepared and Deleted.
            if(mat.State != MaterialState.Prepared && mat.State != MaterialState.Deleted)
            {
                _rowList.Remove(mat.Id);
            }
        }

        ISearchConditionGroupAlter _searchAlter = new MamClient2.SearchFilterLib.FixedMatStateAlter(new MaterialState[] { MaterialState.Prepared, MaterialState.Deleted },true);
        /// <summary>
        /// Replaced in OnViewReady with the layout part's tag.
        /// </summary>
        TagIndicator _tagIndicator = new TagIndicator("");

        [EventSubscription("BeforeSendSearchCondition", ThreadOption.UserInterface)]
        public void OnBeforeSendSearchCondition(object sender, MamEventArgs<Mam.EntityTransfer.Search.SearchConditionGroup> eventArgs)
        {
            if (_tagIndicator.IsMatch(sender))
            {
                _searchAlter.Alter(eventArgs.Data);
            }
        }
    }
}
