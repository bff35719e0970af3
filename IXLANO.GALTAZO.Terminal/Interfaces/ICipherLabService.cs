using IXLANO.GALTAZO.Terminal.Models;
using System;

namespace IXLANO.GALTAZO.Terminal.Interfaces
{
    /// <summary>
    /// The CipherLab reader, used instead of IScanner on CipherLab devices. Enable/Disable switch
    /// the scanner on and off; the Receiver pair registers and unregisters the reader's broadcast
    /// receiver.
    /// </summary>
    public interface ICipherLabService
    {
        event EventHandler<StatusEventArgs> OnScanDataCollected;

        void Enable();
        void Disable();
        void EnableReceiver();
        void DisableReceiver();
        void SetConfiguration();
    }
}
