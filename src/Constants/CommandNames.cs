namespace MamClient2.UploadPart.Constants
{
    /// <summary>
    /// 命令常量
    /// </summary>
    public class CommandNames : MamClient2.Infrastructure.Interface.Constants.CommandNames
    {
    }
}
