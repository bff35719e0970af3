namespace IXLANO.GALTAZO.Terminal.Interfaces
{
    /// <summary>
    /// Short and long toast messages shown by the platform.
    /// </summary>
    public interface IMessageService
    {
        void LongAlert(string message);
        void ShortAlert(string message);
    }
}
