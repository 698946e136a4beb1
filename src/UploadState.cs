/*
 * Upload lifecycle states, each carrying a simplified and a traditional Chinese display title
 * through EnumTitle.
 */
namespace MamClient2.UploadPart
{
    public enum UploadState
    {
        [Mam.EnumTitle("未就绪", "未就緒")]
        NotInQueue = 0,
        [Mam.EnumTitle("就绪", "就緒")]
        Ready = 1,
        [Mam.EnumTitle("上载中", "上載中")]
        Uploading = 2,

        [Mam.EnumTitle("完成", "完成")]
        Done = 3,

        [Mam.EnumTitle("错误", "錯誤")]
        Error = 4,
    }

}
