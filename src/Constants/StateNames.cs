/*
 * Extends the inherited state-name constants with two string constants, UploadEnableTimer and
 * UploadActTime, for use as state keys.
 */
namespace MamClient2.UploadPart.Constants
{
    using MamClient2.Infrastructure.Interface;

    internal class StateNames : MamClient2.Infrastructure.Interface.Constants.StateNames
    {
        public const string UploadEnableTimer = "DownloadEnableTimer";
        public const string UploadActTime = "DownloadActTime";
    }
}
