using Microsoft.Practices.CompositeUI;
using MamClient2.Infrastructure.Interface;

namespace MamClient2.UploadPart
{
    /// <summary>
    /// The start of the upload part: the shell loads it, and it shows the upload view in the
    /// shell's workspace.
    /// </summary>
    public class UploadModule : ModuleInit
    {
        WorkItem _workItem;

        [ServiceDependency]
        public WorkItem WorkItem
        {
            set { _workItem = value; }
        }

        public override void Load()
        {
            base.Load();

            UploadView view = _workItem.SmartParts.AddNew<UploadView>(PartNames.UploadMats);
            _workItem.Workspaces["ShellWorkspace"].Show(view);
        }
    }
}
