/*
 * The form-side view brackets bulk refreshes with BeginUpdate/EndUpdate, exposes the bound list
 * and selected rows, runs delegates on the window thread, and refreshes one material row.
 */
namespace MamClient2.UploadPart
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Form调用
    /// </summary>
    public interface IUploadView
    {
        void BeginUpdate();
        void EndUpdate();

        BindingSource ItemBindSource { get; }

        List<UploadRow> SelectedRows { get; }

        void RunInWindowThread(MethodInvoker invoker);

        void Update(int matId);
    }
}
