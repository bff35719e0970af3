using System.IO;

namespace IXLANO.GALTAZO.Terminal.Interfaces
{
    /// <summary>
    /// Hands a PDF stream to the platform's print system; fileName names the print job.
    /// </summary>
    public interface IPrintService
    {
        void Print(Stream inputStream, string fileName);
    }
}
