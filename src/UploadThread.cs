using System;
using System.Collections.Generic;
using System.Threading;
using Mam.ServerClientShareLib.FileTransfer;

namespace MamClient2.UploadPart
{
    /// <summary>
    /// Uploads the ready materials of the provider one after another on its own thread, until
    /// none is ready or it is stopped.
    /// </summary>
    internal class UploadThread
    {
        IUploadMaterialProvider _provider;
        string _fileStoreServerAddress;
        Thread _thread;
        volatile bool _working;
        volatile bool _stopping;
        volatile FileTransferClient _transfer;

        /// <summary>
        /// Raised when the work starts, on the caller's thread, and when it ends, on the upload
        /// thread.
        /// </summary>
        public event EventHandler WorkStateChenged;

        public UploadThread(IUploadMaterialProvider provider, string fileStoreServerAddress)
        {
            _provider = provider;
            _fileStoreServerAddress = fileStoreServerAddress;
        }

        public bool IsWorking
        {
            get { return _working; }
        }

        /// <summary>
        /// Does nothing while already working.
        /// </summary>
        public void Start()
        {
            lock (this)
            {
                if (_working)
                    return;
                _working = true;
                _stopping = false;
                _thread = new Thread(Run) { IsBackground = true };
            }
            FireWorkStateChenged();
            _thread.Start();
        }

        /// <summary>
        /// Abandons the file in flight, which goes back to Ready, and waits for the thread to end.
        /// </summary>
        public void Stop()
        {
            _stopping = true;
            var transfer = _transfer;
            if (transfer != null)
                transfer.Cancel();

            var thread = _thread;
            if (thread != null)
                thread.Join();
        }

        void Run()
        {
            UploadMaterial item;
            while (!_stopping && (item = _provider.Next()) != null)
            {
                try
                {
                    Upload(item.Mat.Id, item.Mat.SourceFile);
                }
                catch (KeyNotFoundException)
                {
                    // The material was taken out of the store while it was sent.
                }
            }
            _transfer = null;
            _working = false;
            FireWorkStateChenged();
        }

        void Upload(int matId, string sourceFile)
        {
            _provider.Update(matId, UploadState.Uploading, 0);
            _transfer = new FileTransferClient(_fileStoreServerAddress);
            if (_stopping)
                _transfer.Cancel();
            try
            {
                _transfer.Send(matId, sourceFile, percent => _provider.Update(matId, UploadState.Uploading, percent));
                _provider.Update(matId, UploadState.Done, 100);
            }
            catch (OperationCanceledException)
            {
                _provider.Update(matId, UploadState.Ready, 0);
            }
            catch (Exception e) when (!(e is KeyNotFoundException))
            {
                _provider.Error(matId, e.Message);
            }
        }

        void FireWorkStateChenged()
        {
            if (WorkStateChenged != null)
                WorkStateChenged(this, EventArgs.Empty);
        }
    }
}
