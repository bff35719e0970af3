using IXLANO.GALTAZO.Terminal.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace IXLANO.GALTAZO.Terminal.Services
{
    /// <summary>
    /// The part of a data store that stays on the device, in memory: the barcode buffer and the
    /// history items. AzureDataStore and MockDataStore both keep them here.
    /// </summary>
    public abstract class LocalDataStore
    {
        private readonly List<ScanLogEntry> m_BarcodeBuffer = new List<ScanLogEntry>();
        private readonly List<HistoryItem> m_HistoryItems = new List<HistoryItem>();

        /// <summary>
        /// Empty barcodes are not taken.
        /// </summary>
        public bool AddBarcodeToBuffer(string barcode)
        {
            if (string.IsNullOrWhiteSpace(barcode))
            {
                return false;
            }

            m_BarcodeBuffer.Add(new ScanLogEntry { Barcode = barcode });
            return true;
        }

        public void ClearBarcodeBuffer()
        {
            m_BarcodeBuffer.Clear();
        }

        public void RemoveLastBarcodeFromBuffer()
        {
            if (m_BarcodeBuffer.Count > 0)
            {
                m_BarcodeBuffer.RemoveAt(m_BarcodeBuffer.Count - 1);
            }
        }

        /// <summary>
        /// Removes the buffered entry with the same barcode.
        /// </summary>
        public void RemoveScanLogEntry(ScanLogEntry scanLogEntry)
        {
            ScanLogEntry entry = m_BarcodeBuffer.FirstOrDefault(x => x.Barcode == scanLogEntry?.Barcode);
            if (entry != null)
            {
                m_BarcodeBuffer.Remove(entry);
            }
        }

        public int GetBarcodesCount()
        {
            return m_BarcodeBuffer.Count;
        }

        public IEnumerable<ScanLogEntry> GetBarcodeBuffer()
        {
            return m_BarcodeBuffer.ToList();
        }

        #region HISTORICAL

        public Task<bool> AddHistoryItemAsync(HistoryItem item)
        {
            m_HistoryItems.Add(item);
            return Task.FromResult(true);
        }

        /// <summary>
        /// Replaces the item with the same Id; false when there is none.
        /// </summary>
        public Task<bool> UpdateItemAsync(HistoryItem item)
        {
            int index = m_HistoryItems.FindIndex(x => x.Id == item.Id);
            if (index < 0)
            {
                return Task.FromResult(false);
            }

            m_HistoryItems[index] = item;
            return Task.FromResult(true);
        }

        public Task<bool> RemoveHistoryItemAsync(int id)
        {
            return Task.FromResult(m_HistoryItems.RemoveAll(x => x.Id == id) > 0);
        }

        public Task<HistoryItem> GetHistoryItemAsync(int id)
        {
            return Task.FromResult(m_HistoryItems.FirstOrDefault(x => x.Id == id));
        }

        /// <summary>
        /// The history lives on the device, so there is nothing to refresh.
        /// </summary>
        public Task<IEnumerable<HistoryItem>> GetHistoryAsync(bool forceRefresh)
        {
            return Task.FromResult<IEnumerable<HistoryItem>>(m_HistoryItems.ToList());
        }

        #endregion HISTORICAL
    }
}
