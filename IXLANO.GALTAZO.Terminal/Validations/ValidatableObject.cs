using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xamarin.Forms;

namespace IXLANO.GALTAZO.Terminal.Validations
{
    /// <summary>
    /// A bindable value with its rules. Validate runs every rule, puts the messages of the failing
    /// ones into Errors and stores the outcome in IsValid; ValidateCommand does the same from XAML.
    /// </summary>
    public class ValidatableObject<T> : IValidity, INotifyPropertyChanged
    {
        private readonly List<IValidationRule<T>> m_Validations = new List<IValidationRule<T>>();
        private List<string> m_Errors = new List<string>();
        private T m_Value;
        private bool m_IsValid = true;

        public List<IValidationRule<T>> Validations => m_Validations;

        public List<string> Errors
        {
            get { return m_Errors; }
            set
            {
                m_Errors = value;
                OnPropertyChanged();
            }
        }

        public T Value
        {
            get { return m_Value; }
            set
            {
                m_Value = value;
                OnPropertyChanged();
            }
        }

        public bool IsValid
        {
            get { return m_IsValid; }
            set
            {
                m_IsValid = value;
                OnPropertyChanged();
            }
        }

        public ICommand ValidateCommand { get; }

        public ValidatableObject()
        {
            ValidateCommand = new Command(() => Validate());
        }

        /// <summary>
        /// Runs every rule, so all failing messages are collected, not only the first.
        /// </summary>
        public bool Validate()
        {
            Errors = m_Validations.Where(v => !v.Check(Value)).Select(v => v.ValidationMessage).ToList();
            IsValid = !Errors.Any();

            return IsValid;
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
