namespace IXLANO.GALTAZO.Terminal.Models
{
    /// <summary>
    /// An entry of the local history kept by the data store, identified by its ID.
    /// </summary>
    public class HistoryItem
    {
        public int Id { get; set; }
        public string Text { get; set; }
    }
}
