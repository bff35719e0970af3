using System;

namespace IXLANO.GALTAZO.Terminal.Models
{
    /// <summary>
    /// Payload of a scan: the decoded data and the symbology name the reader reported.
    /// </summary>
    public class StatusEventArgs : EventArgs
    {
        public StatusEventArgs(string data, string barcodeType)
        {
            Data = data;
            BarcodeType = barcodeType;
        }

        public string Data { get; }
        public string BarcodeType { get; }
    }
}
