/*
 * Exposes one UploadMaterial's values as flat properties for a list, mostly forwarded from its
 * Mat; UploadStateName turns the state into a display title that depends on the UI culture.
 */
using Mam;
using Mam.Entity;

namespace MamClient2.UploadPart
{
    /// <summary>
    /// One row of the upload list; every field is read live from its UploadMaterial, so a reset
    /// row shows the current state.
    /// </summary>
    public class UploadRow
    {
        UploadMaterial _item;

        public UploadRow(UploadMaterial item)
        {
            _item = item;
        }

        /// <summary>
        /// If the item's Mat is null, this throws, and so do the other properties that go through
        /// Mat.
        /// </summary>
        public int MatId
        {
            get { return _item.Mat.Id; }
        }

        public int ParentMatId
        {
            get { return _item.Mat.ParentMatId; }
        }

        public Material Mat
        {
            get { return _item.Mat; }
        }

        public bool SourceFileExist
        {
            get { return _item.SourceFileExist; }
        }

        public string Name
        {
            get { return _item.Mat.Name; }
        }

        public UploadState UploadState
        {
            get { return _item.UploadState; }
        }

        /// <summary>
        /// Shows the traditional title under a culture such as zh-TW and the simplified one
        /// otherwise; a state with no EnumTitle shows its enum name.
        /// </summary>
        public string UploadStateName
        {
            get { return EnumTitleAttribute.GetTitle(_item.UploadState); }
        }

        public int Percent
        {
            get { return _item.Percent; }
        }

        public string SourceFile
        {
            get { return _item.Mat.SourceFile; }
        }

        public long Size
        {
            get { return _item.Mat.Size; }
        }

        public MaterialState MatState
        {
            get { return _item.Mat.State; }
        }

        public string ErrMsg
        {
            get { return _item.ErrMsg; }
        }
    }
}
