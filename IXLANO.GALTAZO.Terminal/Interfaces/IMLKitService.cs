using System.Threading.Tasks;

namespace IXLANO.GALTAZO.Terminal.Interfaces
{
    /// <summary>
    /// Text recognition on a picture file (the truck's number plate); returns the text read.
    /// </summary>
    public interface IMLKitService
    {
        Task<string> AnalyzeFromFile(string path);
    }
}
