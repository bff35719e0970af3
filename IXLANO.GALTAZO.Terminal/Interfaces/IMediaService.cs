namespace IXLANO.GALTAZO.Terminal.Interfaces
{
    /// <summary>
    /// Platform image scaling; a photo is resized to fit width × height before it is uploaded.
    /// </summary>
    public interface IMediaService
    {
        byte[] ResizeImage(byte[] imageData, float width, float height);
    }
}
