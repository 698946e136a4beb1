/*
 * Adds the upload menu and toolbar entries when the station is activated. It also keeps the two
 * queue commands in step with whether the upload dock part is open.
 */
using Microsoft.Practices.CompositeUI.EventBroker;
using MamClient2.Infrastructure.Interface;
using System.Collections.Generic;

namespace MamClient2.UploadPart
{
    partial class UploadViewPresenter
    {
        [EventSubscription("MamStationActived", ThreadOption.UserInterface)]
        public void OnStationActived(object sender, System.EventArgs eventArgs)
        {
            var wnd = WorkItem.Services.Get<IShellUIExtensionService>();

            wnd.AddTopMenu(Properties.Resources.Upload);
            wnd.AddToolBarSeparator();

            // Each entry pairs a named WorkItem command with its caption and icon from the
            // resources, all placed under the Upload top menu added above.
            wnd.AddSubmenuItemAndButton(Properties.Resources.Upload, WorkItem.Commands["BeginUpload"], Properties.Resources.BeginUpload, Properties.Resources.control_play);
            wnd.AddSubmenuItemAndButton(Properties.Resources.Upload, WorkItem.Commands["CancelUpload"], Properties.Resources.CancelUpload, Properties.Resources.control_stop);
            wnd.AddSubmenuItemAndButton(Properties.Resources.Upload, WorkItem.Commands["PutInUploadQueue"], Properties.Resources.PutInUploadQueue, Properties.Resources.document_add);
            wnd.AddSubmenuItemAndButton(Properties.Resources.Upload, WorkItem.Commands["RemoveFromUploadQueue"], Properties.Resources.RemoveFromUploadQueue, Properties.Resources.document_delete);
        }


        #region Dock Parts
        [EventSubscription("OpenedDockPartsChanged", ThreadOption.UserInterface)]
        public void OnOpenedDockPartsChanged(object sender, MamEventArgs<List<string>> eventArgs)
        {
            // While the upload part is open, the queue commands follow the selected rows. When it
            // is closed, both queue commands are disabled whatever is selected. BeginUpload and
            // CancelUpload are not touched here.
            if (eventArgs.Data.Contains(PartNames.UploadMats))
                UpdateCommandStatus(base.View.SelectedRows);
            else
            {
                WorkItem.Commands["PutInUploadQueue"].Status = Microsoft.Practices.CompositeUI.Commands.CommandStatus.Disabled;
                WorkItem.Commands["RemoveFromUploadQueue"].Status = Microsoft.Practices.CompositeUI.Commands.CommandStatus.Disabled;
            }
        }
        #endregion
    }
}
