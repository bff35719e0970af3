using IXLANO.GALTAZO.Terminal.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal.ViewModels
{
    /// <summary>
    /// Base of every view model: change notification, the busy flag and title the pages bind to,
    /// the registered data store, the scanner's error feedback and the connection banner state.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The store registered by App at start-up (MockDataStore or AzureDataStore).
        /// </summary>
        public IDataStore DataStore => DependencyService.Get<IDataStore>();

        private bool m_IsBusy = false;
        public bool IsBusy
        {
            get { return m_IsBusy; }
            set { SetProperty(ref m_IsBusy, value); }
        }

        private string m_Title = string.Empty;
        public string Title
        {
            get { return m_Title; }
            set { SetProperty(ref m_Title, value); }
        }

        /// <summary>
        /// Shows the "no connection" banner of ConnectionView. Follows App.IsConnectedToInternet,
        /// so the mock data store always counts as connected.
        /// </summary>
        public bool IsNotConnected
        {
            get { return !App.IsConnectedToInternet(); }
        }

        public BaseViewModel()
        {
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
        }

        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            OnPropertyChanged(nameof(IsNotConnected));
        }

        /// <summary>
        /// Short vibration as feedback for a rejected scan; devices without a vibrator stay silent.
        /// </summary>
        protected void Vibrate()
        {
            try
            {
                Vibration.Vibrate(TimeSpan.FromMilliseconds(500));
            }
            catch (FeatureNotSupportedException)
            {
            }
        }

        /// <summary>
        /// Stores the value and raises PropertyChanged when it differs from the current one;
        /// onChanged runs after the store and before the notification.
        /// </summary>
        protected bool SetProperty<T>(ref T backingStore, T value,
            [CallerMemberName] string propertyName = "",
            Action onChanged = null)
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
