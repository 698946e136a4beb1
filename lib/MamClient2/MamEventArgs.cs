/*
 * Carries one typed value with an event, read back through Data.
 */
using System;

namespace MamClient2
{
    public class MamEventArgs<T> : EventArgs
    {
        public MamEventArgs(T data)
        {
            Data = data;
        }

        public T Data { get; private set; }
    }
}
