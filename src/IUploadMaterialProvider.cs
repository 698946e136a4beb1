/*
 * A worker pulls materials with Next, then reports progress through Update or failure through
 * Error, identified by material id.
 */
namespace MamClient2.UploadPart
{
    /// <summary>
    /// BackWorker调用
    /// </summary>
    public interface IUploadMaterialProvider
    {
        UploadMaterial Next();

        void Update(int matId, UploadState state, int percent);

        void Error(int matId, string errMsg);
    }

}
