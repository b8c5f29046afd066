/*
 * Target that runs a delegate or arguments and reports disposal.
 */
using System;

namespace Marathon.Mobile.Services.GpsServices
{
    public interface IInvokable
    {
        void Invoke(Delegate method);
        void Invoke(params object[] args);

        bool IsDisposed { get; }
    }
}
