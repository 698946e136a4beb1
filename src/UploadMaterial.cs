/*
 * Tracks one material's upload lifecycle: its queue state, progress percent, last error text and
 * whether its source file exists on disk. The queue moves are guarded. PutIntoQueue goes only from
 * NotInQueue or Error to Ready, and only if the source file exists. RemoveFromQueue goes only from
 * Ready or Error back to NotInQueue. Update records state and progress reported from elsewhere.
 * Mat must be set before SourceFileExist or the queue checks that read it are used.
 */
using System;
using Mam.Entity;
using System.IO;

namespace MamClient2.UploadPart
{
    [Serializable]
    public class UploadMaterial
    {
        Material _mat;
        UploadState _state = UploadState.NotInQueue;
        int _percent = 0;
        String _errMsg = "";
        bool? _srcFileExist = null;

        public UploadMaterial()
        {
        }

        public bool SourceFileExist
        {
            get
            {
                // The disk is checked once, on first read, and the answer is cached; later reads
                // return that value without checking the file again.
                if(_srcFileExist == null)
                    _srcFileExist = File.Exists(_mat.SourceFile);
                
                return _srcFileExist.Value;
            }
        }
        
        public Material Mat
        {
            get { return _mat; }
            set{ _mat = value;}
        }
        

        public UploadState UploadState
        {
            get { return _state; }
        }

        public int Percent
        {
            get { return _percent; }
        }

        public String ErrMsg
        {
            get { return _errMsg; }
        }

        public bool Update(UploadState state,int percent)
        {
            // Returns true only when state or percent actually changes; e.g. reporting Uploading
            // at 40 twice returns false the second time and leaves both fields as they were.
            if (_state != state || _percent != percent)
            {
                _state = state;
                _percent = percent;

                return true;
            }

            return false;
        }

        public void Error(String errMsg)
        {
            // Percent is left at its last reported value.
            _state = UploadState.Error;
            _errMsg = errMsg;
        }

        public bool CanPutIntoQueue
        {
            get { return ( _state == UploadState.NotInQueue || _state == UploadState.Error)
                && SourceFileExist; }
        }

        public bool PutIntoQueue()
        {
            if (CanPutIntoQueue)
            {
                _state = UploadState.Ready;
                return true;
            }

            return false;
        }

        public bool CanRemoveFromQueue
        {
            get { return _state == UploadState.Ready || _state == UploadState.Error; }
        }

        public bool RemoveFromQueue()
        {
            if (CanRemoveFromQueue)
            {
                _state = UploadState.NotInQueue;
                return true;
            }

            return false;
        }

        public bool CanRemove
        {
            // Every state except Uploading allows removal, Ready and Done included.
            get { return _state != UploadState.Uploading; }
        }
    }
}
