/*
 * Defines a scanner contract where Read, Enable, Disable and SetConfig all return nothing, so
 * scanned data and status text reach callers only through the two events.
 */
using IXLANO.GALTAZO.Terminal.Models;
using System;

namespace IXLANO.GALTAZO.Terminal.Interfaces
{
    public interface IScanner
    {
        event EventHandler<StatusEventArgs> OnScanDataCollected;
        event EventHandler<string> OnStatusChanged;

        void Read();
        void Enable();
        void Disable();
        void SetConfig(IScannerConfig a_config);
    }
}
